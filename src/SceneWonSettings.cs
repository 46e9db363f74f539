/*
 * Serializable pair of id and parameter strings, read through getters only.
 */
using UnityEngine;
using System;

[Serializable]
public class SceneWonSettings {
  public string Id { get { return id; } }
  public string Param { get { return param; } }

  [SerializeField]
  private string id;
  [SerializeField]
  private string param;
}
