/*
 * Shows the touch-screen keyboard and polls it in Update, which runs only while the component is
 * enabled: Start disables it and OpenKeyboard enables it. Text changes go to onTextUpdated; when
 * the keyboard reports done or is hidden after being visible, the result goes once to
 * onTypeFinished and as a message to target, and the component disables itself.
 */
using UnityEngine;
using System;
public class KeyboardInputManager: MonoBehaviour {
	
	#region Editor Fields
	public GameObject target;
	public string message;
	public TouchScreenKeyboardType keyboardType;
	public bool autocorrection;
	public bool multiline;
	public bool secure;
	#endregion
	
	#region Private Fields
	private bool wasKeyboardVisible;
	private TouchScreenKeyboard keyboard;
	public bool hideInput = true;
	private bool showed = false;
	#endregion

	private string inputText;

	private Action<string> onTypeFinished;
	private Action<string> onTextUpdated;

	#region Unity Routine
	void Start() {		
		this.enabled = false;
	}

	public string InputText 
	{
		get
		{
			return this.inputText;
		}
	}
	
	public void OpenKeyboard(Action<string> onTypeFinished, Action<string> onTextUpdated)
	{
		this.onTypeFinished = onTypeFinished;
		this.onTextUpdated = onTextUpdated;
		OpenKeyboard();
	}

	/// <summary>
	/// Only stores target and message; a separate OpenKeyboard() call shows the keyboard.
	/// </summary>
	public void OpenKeyboard(GameObject target, string message)
	{
		this.target = target;
		this.message = message;
	}

	public void OpenKeyboard()
	{
		this.enabled = true;
		// A second call while one is open keeps that keyboard and its text, though callbacks
		// passed through the first overload are still replaced.
		if (this.keyboard != null)//There is already a keyboard
			return;
		
		this.inputText = string.Empty;
		this.keyboard = TouchScreenKeyboard.Open(this.inputText, this.keyboardType, this.autocorrection, this.multiline, this.secure, false);
	}

	
	private void NotifyTextUpdated()
	{
		if (this.onTextUpdated != null)
			onTextUpdated(this.inputText);
	}
	
	private void NotifyInputText()
	{
		if (this.onTypeFinished != null)
		{
			this.onTypeFinished(this.inputText);
			// Cleared so the finished callback fires once per opening, while onTextUpdated stays
			// set.
			this.onTypeFinished = null;
		}
		if (this.target != null && this.message != string.Empty)
		{
			this.target.SendMessage(this.message, this.inputText, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Update() {
		if (this.keyboard != null) {
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(TouchScreenKeyboard.area.width != 0)
				{
					if(TouchScreenKeyboard.area.height != 0)
					{
						showed = true;
					}
				}
			}
			if (this.keyboard.text != this.inputText) {
				this.inputText = this.keyboard.text;
				NotifyTextUpdated();
			}
			
			if (this.keyboard.done || (this.wasKeyboardVisible && !TouchScreenKeyboard.visible)) {
				this.keyboard = null;
				NotifyInputText();
				this.enabled = false;
				this.showed = false;
				if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					this.showed = false;
				}
			}
			
			if (this.wasKeyboardVisible != TouchScreenKeyboard.visible) {
				// Updated after the close check, so a change from visible to hidden is caught on
				// the frame it happens.
				this.wasKeyboardVisible = TouchScreenKeyboard.visible;
			}
		}
	}
	#endregion
	
}
