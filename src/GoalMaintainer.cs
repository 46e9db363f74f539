/*
 * Turns the colliders and renderers of the north and south goals on or off together. Each
 * GoalReference walks both of its arrays, so every array entry needs to be assigned in the editor.
 */
using UnityEngine;

[System.Serializable]
public class GoalReference
{
    public Renderer[] goalRenderer;
    public Collider[] colliders;

    public void SetEnabled(bool iOnOff)
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = iOnOff;
        }

        for (int i = 0; i < goalRenderer.Length; i++)
        {
            goalRenderer[i].enabled = iOnOff;
        }
    }
}

public class GoalMaintainer : MonoBehaviour {
    #region Editor Variable
    [SerializeField]
    private GoalReference north;
    [SerializeField]
    private GoalReference south;
    #endregion

    public void SetGoalsEnabled(bool iOnOff)
    {
        north.SetEnabled(iOnOff);
        south.SetEnabled(iOnOff);
    }
}
