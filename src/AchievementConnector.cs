using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievement connector.
/// It uses the singleton pattern
/// </summary>
public sealed class AchievementConnector {
	// Connector status
	public enum ConnectorStatus {
		AuthenticationSucceeded,
		AuthenticationFailed,
		LicenseCheckFailed,
		UserSignedOut,
		AchievementLoadSucceeded,
		AchievementLoadFailed,
		GameCenterResetSucceeded,
		GameCenterResetFailed,
		MAX_STATUS
	}
	
	// The achievements was already loaded after a previous connection?
	private bool achievementsAlreadyLoaded;
	
	// List of achievements
	private List<AchievementDescriptor> achievementDescriptorList;

	// Connected flag
	private bool connected;

	// Instance
	private static AchievementConnector instance = null;
	
	// User callbacks
	private event Action<AchievementConnector.ConnectorStatus, string> UserCallbackEvent;
	public event Action<IAchievementDescriptor> AchievementUpdatedSucceededEvent;
	public event Action<string> AchievementUpdatedErrorEvent;

	// Getter: gets the singleton
	public static AchievementConnector Instance {
		// Created lazily on first access; the constructor subscribes to the GPGManager events, and
		// those subscriptions stay for the life of the instance.
		get {
			if (instance == null)
				instance = new AchievementConnector ();
			
			return instance;
		}
	}
	
	// Getter: checks if the connector is connected to the achievement service (Google play game services)
	public bool IsConnected {
		get { return this.connected; }
	}
	
	// Private constructor: configures and sets the Google play services
	private AchievementConnector ()
	{
		// Initial data
		this.achievementDescriptorList = new List<AchievementDescriptor>();
		achievementDescriptorList.Clear ();
		
		// Not connected
		this.connected = false;
		
		// Setup events
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
		GPGManager.userSignedOutEvent += userSignedOutEvent;
		GPGManager.reloadDataForKeyFailedEvent += reloadDataForKeyFailedEvent;
		GPGManager.reloadDataForKeySucceededEvent += reloadDataForKeySucceededEvent;
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
		GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
	}
	
	// Events: Play game services events
	private void authenticationSucceededEvent (string param)
	{
		// Repeated success events while connected are ignored, so the feedback fires once per
		// connection.
		if (!connected) {
			this.connected = true;
			if (UserCallbackEvent != null) {
				UserCallbackEvent (ConnectorStatus.AuthenticationSucceeded, param);
			}
		}
	}
	
	/// <summary>
	/// A failed data reload is reported as an authentication failure and drops the connection.
	/// </summary>
	private void reloadDataForKeyFailedEvent (string error)
	{
		this.connected = false;
		// ERROR MESSAGE
		if (UserCallbackEvent != null) {
			UserCallbackEvent (ConnectorStatus.AuthenticationFailed, error);
		}
	}
	
	private void reloadDataForKeySucceededEvent (string param)
	{
		// The achievements are loaded only once per connection
		if (connected && param == "GPGModelAllAchievementMetadataKey" && !achievementsAlreadyLoaded) {
			achievementsAlreadyLoaded = true;
			achievementDescriptorList.Clear ();
			
			List<GPGAchievementMetadata> metadata = PlayGameServices.getAllAchievementMetadata ();
			foreach (GPGAchievementMetadata data in metadata) {
				achievementDescriptorList.Add (new AchievementDescriptor(data));
			}
			
			if (UserCallbackEvent != null) {
				UserCallbackEvent (ConnectorStatus.AchievementLoadSucceeded, string.Empty);
			}
		}
	}
	
	private void authenticationFailedEvent (string error)
	{
		this.connected = false;
		// ERROR MESSAGE
		if (UserCallbackEvent != null) {
			UserCallbackEvent (ConnectorStatus.AuthenticationFailed, error);
		}
	}
	
	private void licenseCheckFailedEvent ()
	{
		this.connected = false;
		if (UserCallbackEvent != null) {
			UserCallbackEvent (ConnectorStatus.LicenseCheckFailed, string.Empty);
		}
	}
	
	private void userSignedOutEvent ()
	{
		this.connected = false;
		if (UserCallbackEvent != null) {
			UserCallbackEvent (ConnectorStatus.UserSignedOut, string.Empty);
		}
	}
	
	private void unlockAchievementFailedEvent (string achievementId, string error) 
	{
		// Update results are forwarded only while connected; the error text carries the
		// achievement id.
		if (connected && AchievementUpdatedErrorEvent != null) {
			AchievementUpdatedErrorEvent ("ID: " + achievementId + " have following error: " + error);
		}
	}

	private void unlockAchievementSucceededEvent (string achievementId, bool newlyUnlocked) 
	{
		if (connected && AchievementUpdatedSucceededEvent != null) {
			// Listeners receive null when the id is not in the loaded list.
			AchievementUpdatedSucceededEvent (GetAchievement (achievementId));
		}
	}

	private void incrementAchievementFailedEvent (string achievementId, string error)
	{
		if (connected && AchievementUpdatedErrorEvent != null) {
			AchievementUpdatedErrorEvent ("ID: " + achievementId + " have following error: " + error);
		}
	}

	private void incrementAchievementSucceededEvent (string achievementId, bool newlyUnlocked)
	{
		if (connected && AchievementUpdatedSucceededEvent != null) {
			AchievementUpdatedSucceededEvent (GetAchievement (achievementId));
		}
	}


	// Public function: connects to the achievement service (Google play game services)
	// When connected, the function "feedback" throws a Status with all the information
	// of the connection status and a general string to the achievement service status.
	public void ConnectToService (Action<ConnectorStatus, string> feedback = null) {
		if (!this.connected) {
			// The feedback replaces any earlier callback, and null removes it. While connected
			// this call does nothing and keeps the old callback.
			UserCallbackEvent = feedback;
			// Reset so the metadata reload after sign-in fills the list again.
			achievementsAlreadyLoaded = false;
			PlayGameServices.authenticate ();
		}
	}

	// Public function: disconnects from the achievement service (Google play game services)
	public void DisconnectFromService () {
		if (this.connected) {
			// Achievement's information could be changed so, it must be reset
			achievementsAlreadyLoaded = false;
			// The connected flag is cleared only when the sign-out event arrives, not here.
			PlayGameServices.signOut ();
		}
	}

	// Public function: shows all the achievement board
	public void ShowAchievementsBoard () {
		if (this.connected) {
			PlayGameServices.showAchievements ();
		}
	}

	// Public function: gets an achievement from their Id
	// You need to be connected
	// In case the connector is connected but no achievement with the specific id exists, null is returned
	// In case the connector is not connected, a IAchievementDescriptor is returned with the empty status
	public IAchievementDescriptor GetAchievement (string id) {						
		// Connected: an unknown id gives null. Disconnected: an empty descriptor that reports
		// Completed, so managers never act on it.
		if (this.connected) {
			foreach (AchievementDescriptor achievementDescriptor in achievementDescriptorList) {
				if (id == achievementDescriptor.Identifier) {
					return achievementDescriptor;
				}
			}
			return null;
		}
		else {
			return new EmptyAchievementDescriptor (id);
		}
	}
	
	// Public function: gets all the loaded achievements
	// In case the connector is not connected an empty list is returned
	public List<AchievementDescriptor> GetAllAchievements(){
		if (this.connected) {
			// Returns the live list itself, not a copy.
			return this.achievementDescriptorList;
		}
		else {
			return new List<AchievementDescriptor>();
		}
	}

	// Public function: creates a new Achievement controller with a custom class which must inherit IAchievementController interface
	// User defines the type of class with generic to achieve the goal
	// In case the connector is not connected an empty controller is returned
	public IAchievementController NewController<T>(float totalAmount = 0) where T : IAchievementController, new()
	{
		// A controller made while disconnected stays empty after a later connection, so
		// controllers must be created after connecting. A totalAmount of zero or less leaves the
		// total at 0.
		if (this.connected) {
			IAchievementController controller = new T(); controller.Initialize();
			if (totalAmount > 0) {
				controller.SetTotalAmount (totalAmount);
			}
			return controller;
		}
		else {
			return new EmptyController();
		}
	}
}
