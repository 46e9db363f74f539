using UnityEngine;

/// <summary>
/// Piccolo notifica che descrive un determinato stato.
/// </summary>
public class NavigationBarNotification : MonoBehaviour
{
    [SerializeField]
    private TweenRotation tweenRotLoopAnimation;

    /// <summary>
    /// Awakes this instance
    /// </summary>
    void Awake()
    {
        enabled = false;
    }

    /// <summary>
    /// Shows the notification
    /// </summary>
    public void ShowNotification()
    {
        gameObject.SetActive(true);
        tweenRotLoopAnimation.enabled = true;
    }

    /// <summary>
    /// Hides the notification
    /// </summary>
    public void HideNotification()
    {
        gameObject.SetActive(false);
        tweenRotLoopAnimation.enabled = false;
        // Rewinds the tween so the next show starts the rotation from its first frame.
        tweenRotLoopAnimation.ResetToBeginning();
    }
}
