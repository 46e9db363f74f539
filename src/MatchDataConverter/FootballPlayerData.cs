/*
 * Plain data for one player; only Performance is created with the object, while CareerRecords and
 * SeasonRecords stay null until assigned.
 */
using System;

namespace MatchDataConverter {
  public class FootballPlayerData {

    public int ID;
    public string Name;
    public string Surname;
    public FootballPlayerType Type;
    public float TeamRelation;
    public int InjuryBonus;
    public bool Injured;
    public int Level;

    // Records
    public FootballPlayerRecords CareerRecords;
    public FootballPlayerRecords SeasonRecords;

    // Dynamic match data
    public FootballPlayerMatchPerformance Performance = new FootballPlayerMatchPerformance();
  }
}
