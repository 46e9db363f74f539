/*
 * Loops the material's main texture through a uvX by uvY sprite sheet at fps frames per second.
 */
using UnityEngine;

public class ParticleAnimationSpriteSheet : MonoBehaviour
{
    private float time;
    
    public int uvX = 4;
    public int uvY = 2;
    
    public int fps = 24;
    
    void Start ()
    {
        time = 0;
    }

    void Update ()
    {
        time += Time.deltaTime;
        
        int index = (int)(time * fps);
        
        index = index % (uvX * uvY);
        
        Vector2 size = new Vector2(1.0f / uvX, 1.0f / uvY);

        int column = index % uvX;
        int row = index / uvX;

        // Rows count down from the top of the texture. With a 4x2 sheet, frame 5 is column 1, row
        // 1, so the offset is (0.25, 0).
        Vector2 offset = new Vector2(column * size.x, 1.0f - size.y - row * size.y);
        
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
}
