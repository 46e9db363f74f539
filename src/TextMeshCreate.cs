/*
 * Creates world-space debug text using the font and material held on SoccerPlayingField. The first
 * overload returns a TextMesh that stays until the caller destroys its GameObject. The second is a
 * coroutine that creates the same text, waits for the given duration and then destroys it. Both
 * hide the new GameObject from the hierarchy.
 */
using UnityEngine;
using Exception = System.Exception;
using IEnumerator = System.Collections.IEnumerator;

public static class TextMeshCreate
{
    public static TextMesh New(Color color, float scale, Vector3 pos, string valueText)
    {
        GameObject tNewInstance = new GameObject();
        // The text is hidden in the hierarchy, so it won't show in the editor's object list; the
        // caller must keep the returned reference to remove it.
        tNewInstance.hideFlags = HideFlags.HideInHierarchy;
        TextMesh tNewText = tNewInstance.AddComponent<TextMesh>();
        tNewText.text = valueText;
        tNewText.font = SoccerPlayingField.debugFontInstance;
        tNewText.renderer.material = SoccerPlayingField.debugFontMaterial;
        tNewText.color = color;
        tNewText.transform.position = pos;
        // One uniform scale is applied on all three axes.
        tNewText.transform.localScale = Vector3.one * scale;
        return tNewText;
    }
    /// <summary>
    /// As an iterator, nothing here runs until the caller starts it with StartCoroutine; the text
    /// is then created on the first step.
    /// </summary>
    public static IEnumerator New(Color color, float scale, Vector3 pos, string valueText, float duration)
    {
        GameObject tNewInstance = new GameObject();
        tNewInstance.hideFlags = HideFlags.HideInHierarchy;
        TextMesh tNewText = tNewInstance.AddComponent<TextMesh>();
        tNewText.text = valueText;
        tNewText.font = SoccerPlayingField.debugFontInstance;
        tNewText.renderer.material = SoccerPlayingField.debugFontMaterial;
        tNewText.color = color;
        tNewText.transform.position = pos;
        tNewText.transform.localScale = Vector3.one * scale;
        
        yield return new WaitForSeconds(duration);
        
        // Destroying the GameObject also removes the TextMesh component added to it.
        UnityEngine.Object.Destroy(tNewInstance);
    }
}
