/*
 * Switches a sprite and its label between two NGUI depth layers, always keeping the label one
 * above the sprite so the text draws on top.
 */
using UnityEngine;

public class NguiChangeDepth : MonoBehaviour
{
    public UISprite targetSprite;
    public UILabel targetLabel;
    public int lowerDepth = 1000;
    public int upperDepth = 2000;

    public void ChangeDept()
    {
        float currentDepth = targetSprite.depth;

        // A sprite at depth 1000 or lower is raised, so with the defaults it moves to 2000 and the
        // label to 2001.
        if (currentDepth <= lowerDepth)
        {
            Pressed();
        }
        else
        {
            Released();
        }
    }

    public void Pressed()
    {
        targetSprite.depth = upperDepth;
        targetLabel.depth = upperDepth+1;
    }

    public void Released()
    {
        targetSprite.depth = lowerDepth;
        targetLabel.depth = lowerDepth+1;
    }
}
