/*
 * Shows "Version: " plus the version read once at wake in a GUIText. After each level load it
 * makes sure the main camera has the GUILayer that legacy GUIText needs in order to draw.
 */
using UnityEngine;

public class VersionVisualizer : MonoBehaviour {
	[SerializeField]
	private GUIText guiVersion;

	private string version;
	
	void Awake(){
		version = Versioning.Conf.ReadVersionFromFile();
		Init();
	}

	void OnLevelWasLoaded(){
		Init();	
	}
	
	private void Init(){
		AddGUILayer();
		UpdateVersionNumber();
	}
	
	private void UpdateVersionNumber(){
        guiVersion.text = "Version: " + this.version;
	}
	
	private void AddGUILayer(){
		Camera camUp = Camera.main;
		if(camUp != null){
            GUILayer l = camUp.gameObject.GetComponent<GUILayer>();
			if(l == null){
				camUp.gameObject.AddComponent<GUILayer>();
			}
			
		}
	}
}
