/*
 * Plays menu idle and trick clips on the Animation component of the shared "Player" object. Awake
 * adds each idleClip the player lacks and records which ones it added, so OnDestroy removes only
 * those. While enabled, Update draws a new idle clip from a weighted random source every
 * changeTime seconds. PlayAnimation crossfades when something is already playing and plays
 * directly otherwise. The class also places or hides the pooled "BallTrick" object.
 */
using UnityEngine;
using System;

public class PlayerMenuAnimation : MonoBehaviour
{
    /// <summary>
    /// These values index idleClip directly, so the inspector array must hold Idle1, Idle2 and
    /// Trick in this order.
    /// </summary>
    public enum MenuAnimations
    {
        Idle1 = 0,
        Idle2 = 1,
        Trick = 2,
    }

    [SerializeField]
    private AnimationClip[] idleClip;
    /// <summary>
    /// Runs parallel to idleClip: an entry holds the clip name when Awake added that clip, or is
    /// empty when the player already had a clip with that name.
    /// </summary>
    private string[] addedClips; // to record cloned animation

    private float changeTime = 5.0f;
    private Animation playerAnimation;
    private string clipName;

    private RandomDrawer<int> random;

    private float timer;

    private MenuAnimations playingAnim;

    void Awake()
    {
        // The object goes back to the manager right after its Animation component is read; only
        // the component reference is kept.
        GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
        playerAnimation = player.animation;
        MatchResourcesManager.Instance.ReleaseObject(player);

        AddClips();
        SetWrapMode(WrapMode.Loop);

        // Values 0 (Idle1) and 1 (Idle2) get weights 0.7 and 0.3, so random switching never
        // chooses Trick. The seed comes from the current tick count.
        random = new RandomDrawer<int>((int)DateTime.Now.Ticks, ChanceType.Fixed);
        random.Add(0, 0.7f, 1);
        random.Add(1, 0.3f, 1);

        this.enabled = false;
    }

    void OnDestroy()
    {
        // !!Important!! - Remove the added clips from the player object
        SetWrapMode(WrapMode.ClampForever);
        // Uses the names recorded by AddClips, so clips the player already had stay in place.
        RemoveClips();
        playerAnimation = null;
    }

    private void AddClips()
    {
        // A non-null addedClips means the clips are already added, which stops them from being
        // added twice.
        if (playerAnimation != null && addedClips == null)
        {
            addedClips = new string[idleClip.Length];

            for (int i = 0; i < idleClip.Length; i++)
            {
                addedClips[i] = string.Empty;
                if (!playerAnimation.GetClip(idleClip[i].name))
                {
                    addedClips[i] = idleClip[i].name;
                    playerAnimation.AddClip(idleClip[i], idleClip[i].name);
                }
            }
        }
    }

    private void RemoveClips()
    {
        if (playerAnimation != null && addedClips != null)
        {
            for (int i = 0; i < addedClips.Length; i++)
            {
                if (addedClips[i] != string.Empty)
                {
                    playerAnimation.RemoveClip(addedClips[i]);
                }
            }

            addedClips = null;
        }
    }

    /// <summary>
    /// Changes the wrap mode on the shared clip assets themselves, not on the player's
    /// AnimationState.
    /// </summary>
    private void SetWrapMode(WrapMode mode)
    {
        for (int i = 0; i < idleClip.Length; i++)
        {
            if (idleClip[i].wrapMode != mode)
            {
                idleClip[i].wrapMode = mode;
            }
        }
    }

    public void PlayAnimation(MenuAnimations anim)
    {
        SetWrapMode(WrapMode.Loop);
        PlayerIdleEnable((int)anim);
    }

    public void StopAnimation()
    {
        PlayerIdleDisable();
        SetWrapMode(WrapMode.Once);
    }

    /// <summary>
    /// When a clip is already playing, the new one is crossfaded in with Blend mode; otherwise it
    /// plays at once. In both cases it loops. The index is recorded for PlayingAnimation.
    /// </summary>
    private void PlayerIdleEnable(int idx = 0)
    {
        var animationName = idleClip[idx].name;

        if (playerAnimation.isPlaying)
        {
             playerAnimation[animationName].blendMode = AnimationBlendMode.Blend;
             playerAnimation[animationName].wrapMode = WrapMode.Loop;             
             playerAnimation.CrossFade(animationName);
        }
        else
        {
            playerAnimation[animationName].wrapMode = WrapMode.Loop;
            playerAnimation.Play(animationName);
        }

        playingAnim = (MenuAnimations)idx;
    }

    /// <summary>
    /// Turns off Update first so the random timer cannot restart a clip after the stop.
    /// </summary>
    private void PlayerIdleDisable()
    {
        this.enabled = false;

        if (playerAnimation.isPlaying)
        {
            playerAnimation.Stop();
        }
    }

    public void IdleRotateEnable()
    {
        this.enabled = true;
        PlayAnimation(MenuAnimations.Idle1);
    }

    public void IdleRotateDisable()
    {
        this.enabled = false;
    }

    /// <summary>
    /// Runs only while enabled, that is between IdleRotateEnable and IdleRotateDisable or
    /// StopAnimation. At 60 fps the timer passes 5 seconds after about 300 frames; a new clip is
    /// then drawn and the timer resets to 0, dropping any overshoot.
    /// </summary>
    private void Update()
    {
        timer += Time.deltaTime;

        if (timer >= changeTime)
        {
            PlayAnimation((MenuAnimations)random.Extract());
            timer = 0f;
        }
    }

    /// <summary>
    /// The ball is placed at this object's position and facing, made active, and released back to
    /// the manager while still active.
    /// </summary>
    public void ShowIdleBall()
    {
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("BallTrick");

        if (ball != null)
        {
            ball.transform.position = this.transform.position;
            ball.transform.forward = this.transform.forward;

            ball.SetActive(true);
            MatchResourcesManager.Instance.ReleaseObject(ball);
        }
    }

    /// <summary>
    /// Deactivates the ball and moves it back to the origin with identity rotation.
    /// </summary>
    public void HideIdleBall()
    {
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("BallTrick");

        if (ball != null)
        {
            ball.SetActive(false);
            ball.transform.position = Vector3.zero;
            ball.transform.rotation = Quaternion.identity;
            MatchResourcesManager.Instance.ReleaseObject(ball);
        }
    }

    public MenuAnimations PlayingAnimation { get { return playingAnim; } }
}
