/*
 * Tints one renderer for idle, success or failure by writing the chosen colour to both _Color and
 * _TintColor, so shaders using either property respond.
 */
using UnityEngine;

public class HighlightSilhouette : MonoBehaviour
{
    [SerializeField]
    private Renderer r;
    [SerializeField]
    private Color32 idleColor;
    [SerializeField]
    private Color32 failColor;
    [SerializeField]
    private Color32 successColor;

    /// <summary>
    /// Disabling stops only Unity callbacks; the public methods still recolour, and the object
    /// starts in the idle colour.
    /// </summary>
    void Awake()
    {
        enabled = false;
        Reset();
    }

    public void OnSuccess()
    {
		r.material.SetColor("_Color", successColor);
       	r.material.SetColor("_TintColor", successColor);
    }

    public void OnFailure()
    {
		r.material.SetColor("_Color", failColor);
       	r.material.SetColor("_TintColor", failColor);
    }

    public void Reset()
    {
		r.material.SetColor("_Color", idleColor);
		r.material.SetColor("_TintColor", idleColor);
    }
	
	public void SetColor(Vector4 color)
	{
		r.material.SetColor("_Color", color);
		r.material.SetColor("_TintColor", color);
	}

}
