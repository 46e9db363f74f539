/*
 * Overlay for the intercept quick-time event. Once activated, it fetches the InterceptDirector
 * from GameplayComponents and draws four immediate-mode vertical sliders showing its timers. The
 * slider rectangles are serialized so they can be moved in the inspector; the defaults sit side by
 * side at x 500, 520, 560 and 580.
 */
using UnityEngine;

namespace UIMenu
{
    public class PageInterceptQTEEventContent : IMenuContent
    {       
        /// <summary>
        /// Assigned in InternalActivate; OnGUI reads it.
        /// </summary>
        InterceptDirector interceptDirector;

        [SerializeField]
        private Rect rectSlider1 = new Rect(500, 500, 200, 200);

        [SerializeField]
        private Rect rectSlider2 = new Rect(520, 500, 200, 200);

        [SerializeField]
        private Rect rectSlider3 = new Rect(560, 500, 200, 200);

        [SerializeField]
        private Rect rectSlider4 = new Rect(580, 500, 200, 200);

		//-----------------------------------------------
        protected override void InternalUnLoadTexture() 
		{
			AtlasLoader.UnloadContent("PageInterceptQTEEventContent");
		}
		
        protected override void InternalLoadTexture()   
		{
			AtlasLoader.LoadContent("PageInterceptQTEEventContent", OnTextureLoadRequestCompleted); 
		}

        protected override void InternalInitialize()
        {
        }
        protected override void InternalStart()
        {                                      
            enabled = true;
        }
		//-----------------------------------------------
		protected override void InternalActivate()
		{
			gameObject.SetActive( true );
            interceptDirector = GameplayComponents.Instance.GetObjectComponent<InterceptDirector>(StaticConf.GameComponentsID.InterceptDirector);
		}

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        void OnGUI()
        {
            // VerticalSlider takes the value, then the top and bottom ends: this bar shows
            // TimeToWaitCount from TimeToWait at the top down to 0.
            GUI.VerticalSlider(rectSlider1, interceptDirector.TimeToWaitCount, interceptDirector.TimeToWait, 0);
            // Places TimeToWait between the setting's maximum wait at the top and its minimum wait
            // at the bottom.
            GUI.VerticalSlider(rectSlider2, interceptDirector.TimeToWait, interceptDirector.Setting.MaxWaitTime, interceptDirector.Setting.MinWaitTime);
            // Shows the move time within MiniGameTime; the next bar shows move plus no-move time
            // on the same scale.
            GUI.VerticalSlider(rectSlider3, interceptDirector.TimeMove, interceptDirector.MiniGameTime, 0);
            GUI.VerticalSlider(rectSlider4, interceptDirector.TimeMove + interceptDirector.TimeNoMove , interceptDirector.MiniGameTime, 0);
        }

        void FixedUpdate()
        {
        }

		protected override void InternalDeactivate()
		{
			gameObject.SetActive( false );
		}
        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageInterceptQTEEventContent";
            }

            contentId = contentIdName.GetHashCode();
        }
    }
}
