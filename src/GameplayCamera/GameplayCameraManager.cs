/*
 * Builds a lookup at Awake from the camera-schema JSON in Resources: the hash of each schema name
 * maps to the hash of each phase name, which maps to a list of behavior name hashes in file order.
 * SetCameraMode picks one behavior hash from that table. It hands that hash, together with
 * Camera.main, the finish callback and args, to the behavior manager owned by camerasManager, and
 * then enables camerasManager. SchemaType and SchemaPhase convert the JSON objects to and from
 * MiniJSON dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GameplayCamera {
  [Serializable]
  public class GameplayCameraManager : MonoBehaviour {
    /** DICTIONARY FOR GETTING KEYS WITHOUT HASH IN JSON CONF FILE */
    public Dictionary<int, Dictionary<int, List<int>>> schemaPhaseBehavior =
    new Dictionary<int, Dictionary<int, List<int>>>();

    [SerializeField]
    private CamerasManager camerasManager;
    public CamerasManager CameraBehaviorManager {
      get { return camerasManager; }
    }
    private void LoadJSON()
    {
      // Resources.Load takes a path relative to a Resources folder, without a file extension.
      TextAsset targetFile = (TextAsset)Resources.Load("Conf/Camera/SchemaPhaseBehavior");
      /** DEPARSING OBJECT */
      var info = MiniJSON.Json.Deserialize(targetFile.text) as List<System.Object>;
      List<SchemaType> schemaTypeList = new List<SchemaType>();

      // info is expected to be a top-level JSON array; each element is parsed into a SchemaType
      // together with its phases.
      for (int i = 0; i < info.Count; ++i)
      {
        var schemaInfo = new SchemaType();
        schemaInfo.FromJsonObject(info[i] as Dictionary<string, System.Object>);
        schemaTypeList.Add(schemaInfo);
      }

      /** APPENDING VALUES TO VARIABLES USING HASH VALUES AS KEYS */
      foreach (SchemaType schemaType in schemaTypeList)
      {
        // Dictionary.Add throws on a repeated key, so two schemas with the same name, or two
        // phases with the same name in one schema, stop the load. Repeated behavior names are kept
        // as separate entries.
        schemaPhaseBehavior.Add(schemaType.schemaName.GetHashCode(),
                                new Dictionary<int, List<int>>());

        foreach(SchemaPhase phase in schemaType.phase)
        {
          schemaPhaseBehavior[schemaType.schemaName.GetHashCode()].Add(phase.phaseName.GetHashCode(),
                                                                       new List<int>());
          foreach (string behavior in phase.behaviors)
          {
            schemaPhaseBehavior[schemaType.schemaName.GetHashCode()][phase.phaseName.GetHashCode()]
              .Add(behavior.GetHashCode());
          }
        }
      }
    }

    void Awake() {
      LoadJSON();
    }

    public string[] GetAllBehaviorsName() {
      return camerasManager.GetAllBehaviorsName();
    }

    public void Start() { enabled = false; }
    /// <summary>
    /// schemaTypeName is used as the outer key unchanged, so callers pass the hash of the schema
    /// name, while the phase name is hashed here. behaviorIndex selects by position: behaviors
    /// ["A","B"] with index 1 yield the hash of "B". A missing schema or phase throws
    /// KeyNotFoundException, and a bad index throws ArgumentOutOfRangeException.
    /// </summary>
    public void SetCameraMode(int schemaTypeName, string schemaPhaseName, System.Action iOnBehaviorFinish, object args,
                              int behaviorIndex) {
      SettingView(schemaPhaseBehavior[schemaTypeName][schemaPhaseName.GetHashCode()][behaviorIndex],
                  iOnBehaviorFinish,
                  args);
      camerasManager.enabled = true;
    }


    /// <summary>
    /// When called from SetCameraMode, behaviorId is a behavior name hash.
    /// </summary>
    public void SettingView(int behaviorId, System.Action iOnFinishBehavior, object args) {
      camerasManager.behaviorManager.SetActiveBehavior(behaviorId, Camera.main, iOnFinishBehavior, args);
    }

    public void OnDestroy() {
    }
  }

  [Serializable]
  public class SchemaPhase {
    public string phaseName;
    public List<string> behaviors;

    public SchemaPhase() {
      phaseName = string.Empty;
      behaviors = new List<string>();
    }

    /// <summary>
    /// Builds a MiniJSON-ready dictionary; behaviors are copied into a List&lt;object&gt; so the
    /// serializer sees a plain list.
    /// </summary>
    public Dictionary<string, System.Object> ForJsonObject() {
      Dictionary<string, System.Object> jsonObject = new Dictionary<string, System.Object>();

      jsonObject.Add("phaseName", phaseName);
      List<System.Object> behaviorsList = new List<System.Object>();
      for (int i = 0; i < behaviors.Count; ++i) {
        behaviorsList.Add(behaviors[i]);
      }
      jsonObject.Add("behaviors", behaviorsList);
      return jsonObject;
    }

    /// <summary>
    /// Replaces phaseName and behaviors. Entries that are not strings become null through the as
    /// cast, and a missing key throws.
    /// </summary>
    public void FromJsonObject(Dictionary<string, System.Object> jsonObj) {
      phaseName = (string)jsonObj["phaseName"];
      List<System.Object> behaviorsList = (List<System.Object>)jsonObj["behaviors"];
      behaviors.Clear();

      for (int i = 0; i < behaviorsList.Count; ++i) {
        behaviors.Add(behaviorsList[i] as string);
      }
    }
  }

  [Serializable]
  public class SchemaType {
    public string schemaName;
    public List<SchemaPhase> phase;

    public SchemaType() {
      schemaName = string.Empty;
      phase = new List<SchemaPhase>();
    }

    /// <summary>
    /// Serializes the schema and each of its phases through SchemaPhase.ForJsonObject, under the
    /// "phase" key that FromJsonObject reads.
    /// </summary>
    public Dictionary<string, System.Object> ForJsonObject() {
      Dictionary<string, System.Object> jsonObject = new Dictionary<string, System.Object>();

      jsonObject.Add("schemaName", schemaName);
      List<System.Object> schemaList = new List<System.Object>();
      for (int i = 0; i < phase.Count; ++i) {
        schemaList.Add(phase[i].ForJsonObject());
      }
      jsonObject.Add("phase", schemaList);
      return jsonObject;
    }

    /// <summary>
    /// Rebuilds the phase list from scratch, so calling it twice does not duplicate phases.
    /// </summary>
    public void FromJsonObject(Dictionary<string, System.Object> jsonObj) {
      schemaName = (string)jsonObj["schemaName"];
      List<System.Object> schemaList = (List<System.Object>)jsonObj["phase"];
      phase.Clear();

      for (int i = 0; i < schemaList.Count; ++i) {
        var newType = new SchemaPhase();
        newType.FromJsonObject(schemaList[i] as Dictionary<string, System.Object>);
        phase.Add(newType);
      }
    }

    /// <summary>
    /// Returns the phase names in file order.
    /// </summary>
    public string[] GetAllPhaseName() {
      List<string> list = new List<string>();

      for (int i=0 ; i<phase.Count ; i++) {
        list.Add(phase[i].phaseName);
      }

      return list.ToArray();
    }
  }
}
