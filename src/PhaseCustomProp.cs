/*
 * String keys for custom properties set on phases, of the kind SimulatorConfiguration's
 * SetPhasesCustomProp, GetPhasesCustomProp and UnsetPhaseCustomProp pass to each Phase. They are
 * static string fields rather than constants.
 */
using UnityEngine;

public static class PhaseCustomProp
{
  public static string Inactivity = "inactivity";
  public static string PossessionNeeded = "possession";
  public static string LastPlayer = "lastplayer";
  public static string Once = "once";
  public static string Momentum = "momentum";
  public static string PhaseId = "phaseid";
  public static string GameplayManager = "gameplaymanager";
  public static string ActionCtrl = "actionctrl";
  public static string SchemaBinder = "schemabinder";
  public static string SchemaExtractMinIndexRange = "schema_extract_min_index_range";
  public static string SchemaExtractMaxIndexRange = "schema_extract_max_index_range";
  public static string SchemaExtractSubSchema = "schema_extract_sub_schema";
  public static string FrameBeforeAction = "frame_before_action";
  public static string MatchTime = "match_time";
}
