/*
 * Base class for a menu section that the controller shows, hides and texture-loads in two phases.
 * First a Count call decides whether this content takes part, stores that in a flag and returns 1
 * or 0; then the matching action call acts on the stored flag. Subclasses customise it mainly
 * through the empty Internal hooks. Completion goes back through callbacks taken from
 * UIController.Menu: activation and deactivation end in ActivateContentsFinished or
 * DeactivateContentsFinished, either at once or after the enter or exit animation. Texture loading
 * ends when a subclass calls OnTextureLoadRequestCompleted.
 */
using UnityEngine;
using UIAnimations;
using UIMenu;

namespace UIMenu
{
	public abstract class IMenuContent : VisualComponent
	{ 
	    //--------------------------------------------------------------------------
	    [SerializeField]
	    protected AtlasConfigurator atlasConf;
		public UIAnimationManager animationEnter;
		public UIAnimationManager animationExit;
	    /// <summary>
	    /// Set just before each finish is reported, to the activate or the deactivate callback
	    /// depending on which transition ended.
	    /// </summary>
	    protected AnimationFinishedCallback onFinishedAnimationCallback;
	    private OnTextureLoadCompletedCallback onTextureLoadComplete;

	    //--------------------------------------------------------------------------
	    protected IMenuContent()
	    {
	    }

		public virtual void ActivateInteractions()
		{
	    }

		public virtual void DeactivateInteractions()
		{
	    }
	    
	    //--------------------------------------------------------------------------
	    // :: TEMPLATE METHODs ::
	    //--------------------------------------------------------------------------
	    protected virtual void InternalInitialize()
	    {
	    }

	    protected virtual void InternalStart()
	    {
	    }

	    protected virtual void InternalActivate()
	    {
	    }

	    protected virtual void InternalDeactivate()
	    {
	    }

	    protected virtual void InternalInitialDeactivate()
	    {
	    }

	    protected virtual void InternalPostChangeState()
	    {
	    }

	    protected virtual void RegisterMenuContentId()
	    {
	    }

	    protected virtual void InternalAnimationEnterFinished()
	    {
	    }

	    protected virtual void InternalAnimationExitFinished()
	    {
	    }

	    protected virtual void InternalPreAnimationExit()
	    {
	    }

	    protected virtual void InternalPreAnimationEnter()
	    {
	    }

		protected virtual void InternalUnLoadTexture()
	    {
	    }
		
		/// <summary>
		/// True when the atlas configurator lists at least one atlas. atlasConf must be assigned,
		/// because it is read without a check here.
		/// </summary>
		protected virtual bool InternalLoadTextureCondition()
		{
	        if (atlasConf.GetNumAtlas() > 0)
	        {
	            return true; 
	        }

	        return false; 
		}

		protected virtual void InternalLoadTexture()
		{
		}

		protected virtual void InternalOnLoadFinished()
		{
		}

	    protected virtual void InternalRestoreContentFromPopUp()
	    {

	    }
	    //--------------------------------------------------------------------------
	    // :: CALLER METHOD ::
	    //--------------------------------------------------------------------------
	    protected void Activate()
	    {
	        IS_ACTIVE = true;
	        InternalActivate();
	    }

	    protected void Deactivate()
	    {
	        IS_ACTIVE = false;
	        InternalDeactivate();
	    }

	    private void InitialDeactivate()
	    {
	        IS_ACTIVE = false;
	        InternalInitialDeactivate();
	    }

	    protected virtual void Subscribe()
	    {
	        UIController.Menu.SubscribeMenuContent(this);
	    }

	    protected virtual void UnSubscribe()
	    {
	        UIController.Menu.UnSubscribeMenuContent(this);
	    }

	    /// <summary>
	    /// Disables the component before the subclass hook runs, so a subclass that needs Update
	    /// must re-enable it in InternalStart.
	    /// </summary>
	    protected void Start()
	    {
	        enabled = false;
	        InternalStart();
	    }

	    /// <summary>
	    /// Order matters. The id is set by the subclass hook and then by the inspector name before
	    /// Subscribe hands this content to the controller. The texture callback must be stored
	    /// before any load can complete. The content ends inactive, so the first
	    /// CountActivateContent reports it.
	    /// </summary>
	    public void Initialize()
	    {
	        RegisterMenuContentId();
	        ConfigureContentNameFromInspector();
	        Subscribe();
	        InternalInitialize();
	        onTextureLoadComplete = UIController.Menu.LoadTexturesFinished;
	        InitialDeactivate();
	    }

		private void ConfigureContentNameFromInspector()
		{
	        // When a name is given, its hash replaces any id set by RegisterMenuContentId.
	        if (contentIdName != string.Empty) // usefull for DEBUG
			{
				contentId = contentIdName.GetHashCode();
			}
		}

	    private void SetAnimationCallbackEnter()
	    {
	        animationEnter.animationFinishedCallback = AnimationMenuContentEnterFinished;
	    }

	    private void SetCallbackAnimationExit()
	    {
	        animationExit.animationFinishedCallback = AnimationMenuContentExitFinished;
	    }

	    /// <summary>
	    /// Takes part only when active and not currently hidden by a popup. It also marks textures
	    /// for unloading and caches whether an exit animation exists.
	    /// </summary>
	    public override int CountDeactivateContent()
	    {
	        readyToShow = false;
			if (IS_ACTIVE && !hasHidedFromPopUp)
			{
				readyToShow = true;
	            removeTexture = true;
	            CheckAnimationExit();
			}

			return (readyToShow) ? 1 : 0;
		}

		public override void DeactivateContent()
		{
	        if (readyToShow)
	        {
	            removeTexture = true;
	            AnimationExit();
	        }
	    }

		/// <summary>
		/// An inactive content counts as 1 and caches its enter animation. An active content that a
		/// popup hid is restored here at once and counts as 0, so the controller does not wait for
		/// it.
		/// </summary>
		public override int CountActivateContent()
		{
	        readyToShow = false;
	        if (!IS_ACTIVE)
			{
				readyToShow = true;
	            CheckAnimationEnter();
	            return 1;
			}

	        if (hasHidedFromPopUp)
	        {
	            RestoreContentFromPopUp();
	        }

	        return 0;
		}


	    /// <summary>
	    /// Activate runs before the enter animation, so IS_ACTIVE is already true while the
	    /// animation plays.
	    /// </summary>
	    public override void ActivateContent()
		{
	        if (readyToShow)
	        {
	            Activate();
	            AnimationEnter();
	        }
	        else if (hasHidedFromPopUp)
	        {
	            RestoreContentFromPopUp();
	        }
	    }

	    protected override void ContentExecutionFinished()
	    {
	        InternalPostChangeState();
	        onFinishedAnimationCallback(contentIdName);
	    }

	    /// <summary>
	    /// Only the deactivate path sets removeTexture, so only contents hidden in this execution
	    /// release their atlases, and the flag is cleared whether or not anything was unloaded. The
	    /// null check comes before InternalLoadTextureCondition, which reads atlasConf.
	    /// </summary>
	    public override void UnLoadRequest()
		{
			if (removeTexture && atlasConf != null && InternalLoadTextureCondition())
	        {
				atlasConf.UnsetAtlasTextureLoaded();
				InternalUnLoadTexture();
	        }

	        removeTexture = false;
		}

		/// <summary>
		/// Only inactive contents with at least one atlas load textures. Each one counted must
		/// later call OnTextureLoadRequestCompleted so the controller's count can reach zero.
		/// </summary>
		public override int CountLoadRequest()
		{
	        readyToLoadTexture = false;
	        if (!IS_ACTIVE && InternalLoadTextureCondition())
	        {
	            readyToLoadTexture = true;
	                        return 1;
	        }

	        return 0;
		}

	    public override void LoadRequest()
	    {
	        if (readyToLoadTexture)
	        {
				InternalLoadTexture();
	        }
		}

		private void OnLoadFinished()
		{
			InternalOnLoadFinished();
			onTextureLoadComplete();
		}

	    private void CheckAnimationEnter()
	    {
	        if (animationEnter != null)
	        {
	            SetAnimationCallbackEnter();
	            hasAnimationEnter = true;
	        }
	        else
	        {
	            hasAnimationEnter = false;
	        }
	    }

	    private void AnimationEnter()
	    {
	        if (hasAnimationEnter)
	        {
	            InternalPreAnimationEnter();
	            animationEnter.PlayAnimation();
	        }
	        else
	        {
	            // Without an enter animation, completion is reported within this same call.
	            onFinishedAnimationCallback = UIController.Menu.ActivateContentsFinished;
	            ContentExecutionFinished();
	        }
	    }

	    private void AnimationMenuContentEnterFinished()
	    {
	        InternalAnimationEnterFinished();

	        onFinishedAnimationCallback = UIController.Menu.ActivateContentsFinished;
	        ContentExecutionFinished();
	    }

	    /// <summary>
	    /// Without an exit animation, the content deactivates and reports straight to the callback,
	    /// which skips ContentExecutionFinished and therefore InternalPostChangeState. With an
	    /// animation, deactivation waits for AnimationMenuContentExitFinished.
	    /// </summary>
	    private void AnimationExit()
	    {
	        if (hasAnimationExit)
	        {
	            InternalPreAnimationExit();
	            animationExit.PlayAnimation();
	        }
	        else
	        {
	            Deactivate();
	            onFinishedAnimationCallback = UIController.Menu.DeactivateContentsFinished;
	            onFinishedAnimationCallback(contentIdName);
	        }
	    }

	    private void CheckAnimationExit()
	    {
	        if (animationExit != null)
	        {
	            SetCallbackAnimationExit();
	            hasAnimationExit = true;
	        }
	        else
	        {
	            hasAnimationExit = false;
	        }
	    }

	    /// <summary>
	    /// Deactivate runs only now, so the content stays active while its exit animation plays.
	    /// </summary>
	    protected virtual void AnimationMenuContentExitFinished()
	    {
	        InternalAnimationExitFinished();
	        if (animationExit != null)
	        {
	            animationExit.ResetAnimations();
	        }

	        onFinishedAnimationCallback = UIController.Menu.DeactivateContentsFinished;
	        Deactivate();
	        ContentExecutionFinished();
	    }

	    private void RestoreContentFromPopUp()
	    {
	        gameObject.SetActive(true);
	        hasHidedFromPopUp = false;
	        InternalRestoreContentFromPopUp();
	    }

	    /// <summary>
	    /// A subclass calls this when its texture load ends. It marks the atlases loaded when there
	    /// are any, then runs the subclass hook and the callback stored in Initialize.
	    /// </summary>
	    protected void OnTextureLoadRequestCompleted()
	    {
	        if (atlasConf != null && atlasConf.GetNumAtlas() > 0)
	        {
	            atlasConf.SetAtlasTextureLoaded();
	        }

	        OnLoadFinished();
	    }

	    public override void Dealloc()
	    {
			animationExit = null;
			animationEnter = null;
	        UnSubscribe();
	        base.Dealloc();
	    }

	    protected delegate void AnimationFinishedCallback(string menuContentName);
	    private delegate void OnTextureLoadCompletedCallback();

	    protected void PlayClick()
	    {
	        GameFXManager.Instance.PlayButtonClick();
	    }

	    protected void PlayBackClick()
	    {
	        GameFXManager.Instance.Play("backClick");
	    }
	}
}
