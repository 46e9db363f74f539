/*
 * Test harness that loads match resources on start, then shows buttons to load one of three
 * stadiums with an ambient or to unload the current one. StadiumManager's load events drive the
 * rest. When the stadium is loaded it is shown, and when its ambient is loaded the ambient is
 * applied and the buttons come back.
 */
using UnityEngine;

public class testloadstadium : MonoBehaviour {

		bool loading;

		void Start () {
				MatchResourcesManager.Instance.SetTagBag(GetComponent<Schema.TagBag>());
				MatchResourcesManager.Instance.LoadAll();

				StadiumManager.Instance.OnLoadComplete += HandleStadiumManagerInstanceOnLoadComplete;
				StadiumManager.Instance.OnLoadAmbientComplete += HandleStadiumManagerInstanceOnLoadAmbientComplete;
		}

		void HandleStadiumManagerInstanceOnLoadAmbientComplete (BaseResourceParams obj)
		{
				StadiumManager.Instance.SetSceneAmbient();
				loading = false;
		}

		void HandleStadiumManagerInstanceOnLoadComplete (BaseResourceParams obj)
		{
				StadiumManager.Instance.ShowStadium();
		}

		void OnGUI(){
				// loading is cleared only by the ambient-loaded event, so the buttons stay hidden
				// until that event fires.
				if(!loading){
						if(GUI.Button(new Rect(0,0,100, 100), "street")){
								loading = true;
								StadiumManager.Instance.Load("Stadio_street", "NIGHT", 3, 3);
						}

						if(GUI.Button(new Rect(0,100,100, 100), "olimpic")){
								loading = true;
								StadiumManager.Instance.Load("Stadio_olimpico", "DAY", 3, 3);
						}

						if(GUI.Button(new Rect(0,200,100, 100), "indoor")){
								loading = true;
								StadiumManager.Instance.Load("Stadio_indoor", "DAY", 3, 3);
						}

						if(GUI.Button(new Rect(0,400,100, 100), "unload")){
								// Both ids are read before either unload call, so both calls get
								// the values current at the click.
								string loadStadium = StadiumManager.Instance.LoadedStadiumID;
								string loadAmbient = StadiumManager.Instance.LoadedAmbientID;
								StadiumManager.Instance.Unload(loadStadium); 
								StadiumManager.Instance.UnloadAmbient(loadStadium, loadAmbient); 
						}
				}else{
						GUI.Label(new Rect(0,0,100,100), "LOADING...");
				}
		}
}
