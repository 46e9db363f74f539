/*
 * Holds one lighting ambient for a stadium: its lightmap textures, plus the position and rotation
 * for the shared stadium light. SetSceneLightmap and SetStadiumLight apply these to the scene.
 */
using UnityEngine;
using System;

public class StadiumAmbient: MonoBehaviour
{
		public Texture2D[] lightmapsTextures;

		[HideInInspector]
		public string AmbientId;

		public Vector3 lightPosition = Vector3.zero;
		public Vector3 lightRotation = Vector3.zero;

		/// <summary>
		/// Starts disabled, so the component is used only through its public methods.
		/// </summary>
		void Awake(){
			enabled = false;
		}

		void OnDestroy(){
				Dispose();
		}

		public void Dispose(){
			if (lightmapsTextures != null) {
					for (int i = 0; i < lightmapsTextures.Length; ++i) {
							lightmapsTextures [i] = null;
					}
			}
			lightmapsTextures = null;
		}

		/// <summary>
		/// Builds one LightmapData per texture, with the texture as lightmapFar, and replaces the
		/// scene's whole lightmap array. It reads lightmapsTextures, so it must run before Dispose
		/// clears that array.
		/// </summary>
		public void SetSceneLightmap(){
				int lightmapCount = lightmapsTextures.Length;
				LightmapData[] lightmapData = new LightmapData[lightmapCount];

				for(int i=0; i<lightmapCount; ++i){
						lightmapData[i] = new LightmapData();
						lightmapData[i].lightmapFar = lightmapsTextures[i];
				}
				LightmapSettings.lightmaps = lightmapData;
		}

		public void SetStadiumLight(){

			// Does nothing when the light is not registered or resolves to null.
			if (GameplayComponents.Instance.Contains (StaticConf.GameComponentsID.StadiumLight)) {
					GameObject lightGameObject = GameplayComponents.Instance.GetComponentAs<GameObject>(StaticConf.GameComponentsID.StadiumLight);
					if(lightGameObject!=null){
							lightGameObject.transform.position = lightPosition;
							lightGameObject.transform.eulerAngles = lightRotation;
					}
			}
		}
}
