/*
 * Drives the cup-won screen: a photo texture, a competition label and icon, a shield and a
 * polaroid view, and a share button. SetWonCompetition stores the competition instance and must
 * run before OnSharePress, which builds its share text from that instance. Sharing is allowed once
 * per activation, and once the social request completes, the skip callback supplied through
 * OnSkipPressCallback runs. Unloading the atlas also drops the photo and asks Unity to free unused
 * assets.
 */
using UnityEngine;

using FootballManagement;
namespace UIMenu
{
    public class PageWonCupContent : IMenuContent
    {
	
        [SerializeField]
        private UITexture photo;
        [SerializeField]
        private ShareButtonContent shareButton;	
        [SerializeField]
        private UnityEngine.GameObject shiledParent;
        [SerializeField]
        private UnityEngine.GameObject polaroidParent;
        [SerializeField]
        private UILabel eventLabel;
        [SerializeField]
        private UISprite icon;

		private const string photoCompetitionWin="photoCompetitionWin";
		
        private System.Action onSkipPressCallback;
        public System.Action OnSkipPressCallback {
            set { onSkipPressCallback = value; }
        }
        private Texture2D phototexture;
        private CompetitionInstanceData compInst;
		private bool notShared = true;
        public void OnSharePress()
        {
            // notShared is reset on every activation, so repeated presses share at most once per
            // showing.
            if(notShared)
            {
                // OnSkipPress is hooked to the share button's social request, so the skip callback
                // runs once sharing completes.
                EventDelegate.Add(shareButton.onSocialRequest, OnSkipPress);	
                // The share text is the player's name, then the localized win phrase, then the
                // competition's full name, with no separators added; the same string is passed as
                // both text arguments.
                string photoText=ManagementDataManager.GetInstance().MainPlayer.Data.Name+
						LanguageLabelManager.Instance().GetText(photoCompetitionWin)+
						compInst.Competition.FullName;
				shareButton.OnPhotoButtonPress(phototexture,photoText,photoText);
                notShared = false;
            }
        }
		
        public void OnSkipPress()
        {            
            // A callback that was never set is tolerated, and pressing skip then does nothing.
            if( onSkipPressCallback != null)
            {
                onSkipPressCallback();
            }            
        }

        private bool SetShield
        {
            set{
                    shiledParent.SetActive(value);
                }
        }
        
        public bool SetPolaroid
        {
            set{
                    polaroidParent.SetActive(value);
                }
        }
         
        public Texture2D Phototexture
        {
            set{
                    phototexture = value;
                    // The texture is stored and also put on the UI texture at once, so the photo
                    // shows as soon as it is assigned.
                    photo.mainTexture = value;
                }
            get{
                    return phototexture;
                }
        }

        private void UnloadPhoto()
        {
            phototexture = null;
            photo.mainTexture = null;
            // Both references are cleared first so the photo counts as unused when Unity unloads
            // unused assets.
            Resources.UnloadUnusedAssets();
        }
        #region implemented abstract members of IMenuContent

        protected override void InternalUnLoadTexture ()
        {
            AtlasLoader.UnloadContent("PageWonCupContent");
            UnloadPhoto();
        }
        
        protected override void InternalLoadTexture ()
        {
            AtlasLoader.LoadContent("PageWonCupContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalActivate ()
        {
            gameObject.SetActive(true);
            // Activation always shows the shield; the polaroid appears only when a caller sets
            // SetPolaroid.
            SetShield = true;
			notShared=true;
        }
        
        public void SetWonCompetition(TeamId teamId, int compInstId)
        {
            // The instance is stored for every competition, but the label and icon change only for
            // competitions whose subtype is Final.
            compInst = ManagementDataManager.GetInstance().GetCompetitionInstanceById(compInstId);
            if(compInst.Competition.SubType == CompetitionSubType.Final)
            {
                eventLabel.text = compInst.Competition.FullName;
                icon.spriteName = CompetitionsIcon.getInstance().competitionToSpriteName(compInst.Competition);
            }
        }
        
        protected override void InternalDeactivate ()
        {
            gameObject.SetActive(false);
            SetPolaroid = false;
            SetShield = false;
        }
        
        protected override void RegisterMenuContentId ()
        {
            if( contentIdName == string.Empty)
            {
                contentIdName = "PageWonCupContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        public override void Dealloc ()
        {
            base.Dealloc ();
        }
        #endregion
    }
}
