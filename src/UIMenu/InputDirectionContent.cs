/*
 * Places a power readout next to the ball in 2D UI space and tracks a power value. On activation
 * it converts the ball's world position through the main camera's viewport into camera2d's world
 * space, adds a fixed offset and flattens z. The label starts empty, in the gradient's colour at
 * 0, and fully visible.
 */
using LifeEvents;
using UnityEngine;

namespace UIMenu
{
	public class InputDirectionContent : IMenuContent
	{
		public Camera	camera2d;
		public UILabel	powerLabel;
		float power = 0.0f;
		public Gradient color;
		public Vector2 offset = new Vector2(0.1f, 0.1f);
		
		protected override void InternalInitialize()
		{
			power = 0;
		}
	
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			enabled = true;
			SetupPosition();
			powerLabel.text = string.Empty;
			powerLabel.color = color.Evaluate(0);
			ShowUI();
		}
		
		/// <summary>
		/// Example: a ball at the viewport centre (0.5, 0.5) lands at camera2d's centre plus (0.1,
		/// 0.1) with the default offset.
		/// </summary>
		private void SetupPosition()
		{
			GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
			MatchResourcesManager.Instance.ReleaseObject(ball);
			Vector3 viewportPos = Camera.main.WorldToViewportPoint(ball.transform.position);
			Vector3 worldPos = camera2d.ViewportToWorldPoint(viewportPos);
			worldPos.x += offset.x;
			worldPos.y += offset.y;
			worldPos.z = 0;
			
			this.transform.position = worldPos;
			
		}
		
		protected override void InternalStart()
		{
			enabled		= true;
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
			enabled = false;
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "InputDirectionContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
		
		/// <summary>
		/// Stores the value only when it differs; the label text is not touched here.
		/// </summary>
		public void UpdatePowerLabel(float power)
		{
			if(this.power != power)
			{
				this.power = power;
			}
		}
		
		private void ShowUI()
		{
			powerLabel.alpha = 1.0f;
		}
		
		private void HideUI()
		{
			powerLabel.alpha = 0.0f;
		}
	}
}
