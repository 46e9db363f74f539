/*
 * Single indicator dot: highlighting enlarges it 1.5 times and tints it red, while hiding restores
 * unit scale, white color and a square aspect ratio.
 */
using UnityEngine;

public class UISelectorDot : MonoBehaviour {

    [SerializeField] UISprite spriteDot;
    private Vector2 scaleHighlight; 

	void Awake () 
    {
        // Assigning this Vector2 to localScale converts it to a Vector3 with z set to 0.
        scaleHighlight = new Vector2(1.5f, 1.5f);
        enabled = false;
	}

    public void HighLight()
    {
        spriteDot.transform.localScale = scaleHighlight;
        spriteDot.color = Color.red;
    }

    public void Hide()
    {
        spriteDot.aspectRatio = 1.0f;
        spriteDot.transform.localScale = Vector2.one;
        spriteDot.color = Color.white;
    }

    void OnDestroy()
    {
        spriteDot = null;
    }
}
