/*
 * Builds the competition catalogue from every JSON resource found at the competitions path and
 * keeps one CompetitionData per entry in the inherited ItemList. Load first parses each resource
 * file together with its version, then turns every entry into an info record: defaults first, then
 * overrides from the JSON keys, including phases and tie-break steps. It then reads an optional
 * save file from the data path, which can only replace the countryId of competitions whose id
 * matches. Last, it builds the CompetitionData objects and counts, for each league, the promotion
 * and relegation links that touch it. SaveElement adds countryId for street leagues, and that is
 * the only field Load reads back from the save file.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace FootballManagement
{
	public class CompetitionsSaver : AutomergeListSaver
	{
		/// <summary>
		/// Pairs one resource file's competitions array with that file's version, so every
		/// competition built from the file carries the version it came from.
		/// </summary>
		private class CompetitionsList
		{
			public int version;
			public List<object> competitions;
		}
		/// <summary>
		/// Set by Load: true as soon as a save file is found on the data path, even when its JSON
		/// then fails validation.
		/// </summary>
		private bool haveSaveGame;
		
		/// <summary>
		/// The same SaveDirectory and SaveFile pair serves twice in Load: as a Resources path for
		/// the definitions, and with ".txt" added as a data-path file for the save game.
		/// </summary>
		public CompetitionsSaver()
		{
			GlobalConfSaveDirectory = "GlobalConf/Management";
			SaveDirectory = "Conf/Management";
			SaveFile = "competitions";
			ItemName = "competitions";
		}

		public bool HaveSaveGame
		{
			get { return haveSaveGame; }
		}
		
		/// <summary>
		/// Casts with "as", so an entry of another type comes back as null; an index outside
		/// ItemList throws.
		/// </summary>
		public CompetitionData GetItem(int index)
		{
			return ItemList[index] as CompetitionData;
		}
		
		/// <summary>
		/// Builds a new list on each call, so callers can reorder or trim it without touching
		/// ItemList; the CompetitionData objects themselves are shared, not copied.
		/// </summary>
		public List<CompetitionData> GetItems()
		{
			List<CompetitionData> itemList = new List<CompetitionData>();
			
			for (int i = 0; i < ItemList.Count; i++)
			{
				itemList.Add(ItemList[i] as CompetitionData);
			}
			
			return itemList;
		}
		
		/// <summary>
		/// Adds countryId only for street leagues; every other competition adds nothing here to the
		/// dictionary it is given.
		/// </summary>
		public override void SaveElement(ref Dictionary<string, object> itemToSave, int index)
		{
			CompetitionData competition = GetItem(index);
			
			// This is the value Load later restores from the save file, replacing the hash it
			// computes from the resource.
			if (competition.Type == CompetitionType.StreetLeague)
			{
				itemToSave.Add("countryId", competition.CountryId);
			}
		}
		
		/// <summary>
		/// Replaces ItemList. A missing required key (id, name, type, level, phases; per phase
		/// name, type, firstLegWeek) or an unparseable value throws before ItemList is cleared, so
		/// the old list survives a failed load.
		/// </summary>
		public override void Load()
		{
			#region LOAD
			List<CompetitionsList> competitionLists = new List<CompetitionsList>();
			
			// LoadAll returns every asset at this path, so several files can each add
			// competitions, each under its own version.
			UnityEngine.Object[] data = Resources.LoadAll(SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile);
			for (int j = 0; j < data.Length; j++)
			{
				TextAsset file = data[j] as TextAsset;
				string jsonText = file.text;
				Dictionary<string, object> itemsList = Json.Deserialize(jsonText) as Dictionary<string, object>;
				List<object> competitions = (List<object>)itemsList["competitions"];
				int version = int.Parse(itemsList["version"].ToString());
				CompetitionsList competitionList = new CompetitionsList();
				competitionList.version = version;
				competitionList.competitions = competitions;
				competitionLists.Add(competitionList);
			}
			// The text of every asset is already held in competitionLists, so the assets can be
			// released before the long parsing pass.
			for (int j = 0; j < data.Length; j++)
			{
				Resources.UnloadAsset(data[j]);
				data[j] = null;
			}
			data = null;
			
			List<CompetitionData.CompetitionDataInfo> competitionDataInfos = new List<CompetitionData.CompetitionDataInfo>();
			for (int f = 0; f < competitionLists.Count; f++)
			{
				List<object> competitions = competitionLists[f].competitions;
				int version = competitionLists[f].version;
				for (int i = 0; i < competitions.Count; i++)
				{
					Dictionary<string, object> itemValues = competitions[i] as Dictionary<string, object>;
					// Defaults come first: every year (frequency 1, offset 0), one winner, no
					// potential winners and null tie steps, each overridden only when its key is
					// present.
					CompetitionData.CompetitionDataInfo competitionDataInfo = new CompetitionData.CompetitionDataInfo();
					competitionDataInfo.version = version;
					competitionDataInfo.groups = new List<string>();
					competitionDataInfo.phases = new List<CompetitionPhaseData>();
					competitionDataInfo.yearsOffset = 0;
					competitionDataInfo.yearsFrequency = 1;
					competitionDataInfo.inputCompetitionsOffset = 0;
					competitionDataInfo.dependenciesOffset = 0;
					competitionDataInfo.numPotetialWinners = 0;
					competitionDataInfo.numWinners = 1;
					competitionDataInfo.rankingTieSolutionSteps = null;
					// This local is never stored on the info; it only decides whether the Avulsa
					// steps are used when the JSON gives no explicit list.
					RankingTieSolutionType rankingTieSolutionType = RankingTieSolutionType.Custom;
					
					competitionDataInfo.id = itemValues["id"].ToString();
					competitionDataInfo.name = itemValues["name"].ToString();
					if (itemValues.ContainsKey("shortName"))
					{
						competitionDataInfo.shortName = itemValues["shortName"].ToString();
					}
					if (itemValues.ContainsKey("template"))
					{
						competitionDataInfo.template = itemValues["template"].ToString();
					}
					else
					{
						// A competition without a template is its own template.
						competitionDataInfo.template = competitionDataInfo.id;
					}
					
					if (itemValues.ContainsKey("groups"))
					{
						List<object> groups = (List<object>)itemValues["groups"];
						foreach (object gr in groups)
						{
							string g = gr.ToString();
							competitionDataInfo.groups.Add(g);
						}
					}
					competitionDataInfo.type = (CompetitionType)Enum.Parse(
						typeof(CompetitionType),
						itemValues["type"].ToString()
					);
					if (itemValues.ContainsKey("subtype"))
					{
						competitionDataInfo.subtype = (CompetitionSubType)Enum.Parse(
							typeof(CompetitionSubType),
							itemValues["subtype"].ToString()
						);
					}
					else
					{
						competitionDataInfo.subtype = CompetitionSubType.Final;
					}
					if (itemValues.ContainsKey("countryId"))
					{
						// The country is stored as the string's hash code; the promotion and
						// relegation count at the end of Load hashes PromotionLeagueCountry and
						// RelegationLeagueCountry the same way so the two can match.
						competitionDataInfo.countryId = itemValues["countryId"].ToString().GetHashCode();
					}
					// Level is required; the league counting at the end of Load treats level + 1
					// and level - 1 as the divisions next to it.
					competitionDataInfo.level = int.Parse(itemValues["level"].ToString());
					if (itemValues.ContainsKey("confederation"))
					{
						competitionDataInfo.confederation = (FootballConfederation)Enum.Parse(
							typeof(FootballConfederation),
							itemValues["confederation"].ToString()
						);
					}
					if (itemValues.ContainsKey("prestige"))
					{
						competitionDataInfo.prestige = int.Parse(itemValues["prestige"].ToString());
					}
					else
					{
						competitionDataInfo.prestige = 0;
					}
					if (itemValues.ContainsKey("numTeams"))
					{
						competitionDataInfo.numTeams = int.Parse(itemValues["numTeams"].ToString());
					}
					if (itemValues.ContainsKey("numDirectPromotion"))
					{
						competitionDataInfo.numDirectPromotion = int.Parse(itemValues["numDirectPromotion"].ToString());
					}
					if (itemValues.ContainsKey("numPlayoffPromotion"))
					{
						competitionDataInfo.numPlayoffPromotion = int.Parse(itemValues["numPlayoffPromotion"].ToString());
					}
					if (itemValues.ContainsKey("numDirectRelegation"))
					{
						competitionDataInfo.numDirectRelegation = int.Parse(itemValues["numDirectRelegation"].ToString());
					}
					if (itemValues.ContainsKey("numPlayoutRelegation"))
					{
						competitionDataInfo.numPlayoutRelegation = int.Parse(itemValues["numPlayoutRelegation"].ToString());
					}
					if (itemValues.ContainsKey("numLaterPlayoffPromotion"))
					{
						competitionDataInfo.numLaterPlayoffPromotion = int.Parse(itemValues["numLaterPlayoffPromotion"].ToString());
					}
					if (itemValues.ContainsKey("numLaterPlayoutRelegation"))
					{
						competitionDataInfo.numLaterPlayoutRelegation = int.Parse(itemValues["numLaterPlayoutRelegation"].ToString());
					}
					if (itemValues.ContainsKey("promotionLeagueCountry"))
					{
						competitionDataInfo.promotionLeagueCountry = itemValues["promotionLeagueCountry"].ToString();
					}
					if (itemValues.ContainsKey("promotionLeagueDivisionNumber"))
					{
						competitionDataInfo.promotionLeagueDivisionNumber = int.Parse(itemValues["promotionLeagueDivisionNumber"].ToString());
					}
					if (itemValues.ContainsKey("relegationLeagueCountry"))
					{
						competitionDataInfo.relegationLeagueCountry = itemValues["relegationLeagueCountry"].ToString();
					}
					if (itemValues.ContainsKey("relegationLeagueDivisionNumber"))
					{
						competitionDataInfo.relegationLeagueDivisionNumber = int.Parse(itemValues["relegationLeagueDivisionNumber"].ToString());
					}
					if (itemValues.ContainsKey("yearsOffset"))
					{
						competitionDataInfo.yearsOffset = int.Parse(itemValues["yearsOffset"].ToString());
					}
					if (itemValues.ContainsKey("yearsFrequency"))
					{
						competitionDataInfo.yearsFrequency = int.Parse(itemValues["yearsFrequency"].ToString());
					}
					if (itemValues.ContainsKey("inputCompetitionsOffset"))
					{
						competitionDataInfo.inputCompetitionsOffset = int.Parse(itemValues["inputCompetitionsOffset"].ToString());
					}
					if (itemValues.ContainsKey("dependenciesOffset"))
					{
						competitionDataInfo.dependenciesOffset = int.Parse(itemValues["dependenciesOffset"].ToString());
					}
					
					if (itemValues.ContainsKey("numWinners"))
					{
						competitionDataInfo.numWinners = int.Parse(itemValues["numWinners"].ToString());
					}
					if (itemValues.ContainsKey("numPotetialWinners"))
					{
						competitionDataInfo.numPotetialWinners = int.Parse(itemValues["numPotetialWinners"].ToString());
					}
					
					// Order matters: an explicit rankingTieSolutionSteps list, read next, replaces
					// the Avulsa steps chosen here when both keys are present.
					if (itemValues.ContainsKey("rankingTieSolutionType"))
					{
						rankingTieSolutionType = (RankingTieSolutionType)Enum.Parse(
							typeof(RankingTieSolutionType),
							itemValues["rankingTieSolutionType"].ToString()
						);
						if (rankingTieSolutionType == RankingTieSolutionType.Avulsa)
						{
							competitionDataInfo.rankingTieSolutionSteps = RankingTieSolution.GetAvulsaSolutionSteps();
						}
					}
					if (itemValues.ContainsKey("rankingTieSolutionSteps"))
					{
						competitionDataInfo.rankingTieSolutionSteps = new List<RankingTieSolutionStep>();
						List<object> tieSolutionSteps = (List<object>)itemValues["rankingTieSolutionSteps"];
						for (int m = 0; m < tieSolutionSteps.Count; m++)
						{
							object step = tieSolutionSteps[m];
							RankingTieSolutionStep solutionStep = (RankingTieSolutionStep)Enum.Parse(
								typeof(RankingTieSolutionStep),
								step.ToString()
							);
							competitionDataInfo.rankingTieSolutionSteps.Add(solutionStep);
						}
					}

					// Phases are required and kept in file order, which the Final fallback after
					// the loop relies on.
					List<object> phases = (List<object>)itemValues["phases"];
					// Tracks whether any phase was marked Final, so the fallback after the loop
					// runs only when none was.
					bool hasFinal = false;
					foreach (object ph in phases)
					{
						IDictionary<string, object> phase = (IDictionary<string, object>)ph;
						
						CompetitionPhaseData compPhase = new CompetitionPhaseData();
						if (phase.ContainsKey("outcome"))
						{
							compPhase.outcome = (CompetitionPhaseOutcome)Enum.Parse(
								typeof(CompetitionPhaseOutcome),
								phase["outcome"].ToString()
							);
						}
						else
						{
							compPhase.outcome = CompetitionPhaseOutcome.Normal;
						}
						
						compPhase.name = phase["name"].ToString();
						compPhase.type = (CompetitionPhaseType)Enum.Parse(
							typeof(CompetitionPhaseType),
							phase["type"].ToString()
						);
						
						// JSON numbers arrive as values whose text is "1" or "2", so those are
						// mapped directly; anything else must be an enum name. Without the key a
						// phase has two legs.
						if (phase.ContainsKey("legs"))
						{
							if (phase["legs"].ToString() == "1")
							{
								compPhase.legs = CompetitionPhaseLegs.One;
							}
							else if (phase["legs"].ToString() == "2")
							{
								compPhase.legs = CompetitionPhaseLegs.Two;
							}
							else
							{
								compPhase.legs = (CompetitionPhaseLegs)Enum.Parse(
									typeof(CompetitionPhaseLegs),
									phase["legs"].ToString()
								);
							}
						}
						else
						{
							compPhase.legs = CompetitionPhaseLegs.Two;
						}
						// Preset steps depend on legs, which is why legs is parsed first. For
						// example, DirectFirst with legs "1" gets the one-leg DirectFirst steps
						// and with legs "2" the two-leg ones. Custom, or any type not listed
						// below, leaves the steps unset here.
						if (phase.ContainsKey("rankingTieSolutionType"))
						{
							compPhase.rankingTieSolutionType = (RankingTieSolutionType)Enum.Parse(
								typeof(RankingTieSolutionType),
								phase["rankingTieSolutionType"].ToString()
							);
							if (compPhase.rankingTieSolutionType == RankingTieSolutionType.Avulsa)
							{
								compPhase.rankingTieSolutionSteps = RankingTieSolution.GetAvulsaSolutionSteps();
							}
							else if (compPhase.rankingTieSolutionType == RankingTieSolutionType.DirectFirst)
							{
								if (compPhase.legs == CompetitionPhaseLegs.One)
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultDirectFirstGlobalLastSolutionSteps1Leg();
								}
								else
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultDirectFirstGlobalLastSolutionSteps2Legs();
								}
							}
							else if (compPhase.rankingTieSolutionType == RankingTieSolutionType.GlobalFirst)
							{
								if (compPhase.legs == CompetitionPhaseLegs.One)
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps1Leg();
								}
								else
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();
								}
							}
							else if (compPhase.rankingTieSolutionType == RankingTieSolutionType.OnlyGlobal)
							{
								if (compPhase.legs == CompetitionPhaseLegs.One)
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultOnlyGlobalSolutionSteps1Leg();
								}
								else
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultOnlyGlobalSolutionSteps2Legs();
								}
							}
							else if (compPhase.rankingTieSolutionType == RankingTieSolutionType.OnlyDirect)
							{
								if (compPhase.legs == CompetitionPhaseLegs.One)
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultOnlyDirectSolutionSteps1Leg();
								}
								else
								{
									compPhase.rankingTieSolutionSteps = RankingTieSolution.GetDefaultOnlyDirectSolutionSteps2Legs();
								}
							}
						}
						else
						{
							compPhase.rankingTieSolutionType = RankingTieSolutionType.Custom;
						}
						
						// Explicit steps apply only to Custom phases. Other presets keep the steps
						// chosen above, except Avulsa, which like Custom without a list falls
						// through: direct-match phases get score, direct goals, away goals; all
						// others are turned into Avulsa.
						if (compPhase.rankingTieSolutionType == RankingTieSolutionType.Custom && phase.ContainsKey("rankingTieSolutionSteps"))
						{
							List<RankingTieSolutionStep> tieSolutionSteps = new List<RankingTieSolutionStep>();
							List<object> dTieSolutionSteps = (List<object>)phase["rankingTieSolutionSteps"];
							for (int m = 0; m < dTieSolutionSteps.Count; m++)
							{
								object step = dTieSolutionSteps[m];
								RankingTieSolutionStep solutionStep = (RankingTieSolutionStep)Enum.Parse(
									typeof(RankingTieSolutionStep),
									step.ToString()
								);
								tieSolutionSteps.Add(solutionStep);
							}
							compPhase.rankingTieSolutionSteps = tieSolutionSteps;
						}
						else if (compPhase.rankingTieSolutionType != RankingTieSolutionType.Custom && compPhase.rankingTieSolutionType != RankingTieSolutionType.Avulsa && compPhase.rankingTieSolutionSteps != null)
						{
							// The preset type already chose its steps above.
						}
						else if (compPhase.type == CompetitionPhaseType.DirectMatches)
						{
							List<RankingTieSolutionStep> tieSolutionSteps = new List<RankingTieSolutionStep>();
							tieSolutionSteps.Add(RankingTieSolutionStep.Score);
							tieSolutionSteps.Add(RankingTieSolutionStep.DirectMatchesGoals);
							tieSolutionSteps.Add(RankingTieSolutionStep.DirectAwayMatchesGoals);
							compPhase.rankingTieSolutionSteps = tieSolutionSteps;
						}
						else
						{
							compPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
							compPhase.rankingTieSolutionSteps = RankingTieSolution.GetAvulsaSolutionSteps();
						}
						
						// firstLegWeek is required. secondLegWeek has no default and keeps
						// whatever value CompetitionPhaseData starts with.
						compPhase.firstLegWeek = int.Parse(phase["firstLegWeek"].ToString());
						if (phase.ContainsKey("firstLegSpace"))
						{
							compPhase.firstLegSpace = int.Parse(phase["firstLegSpace"].ToString());
						}
						else
						{
							compPhase.firstLegSpace = 0;
						}
						if (phase.ContainsKey("secondLegWeek"))
						{
							compPhase.secondLegWeek = int.Parse(phase["secondLegWeek"].ToString());
						}
						if (phase.ContainsKey("secondLegSpace"))
						{
							compPhase.secondLegSpace = int.Parse(phase["secondLegSpace"].ToString());
						}
						else
						{
							compPhase.secondLegSpace = 0;
						}
						if (phase.ContainsKey("yearsOffset"))
						{
							compPhase.yearsOffset = int.Parse(phase["yearsOffset"].ToString());
						}
						else
						{
							compPhase.yearsOffset = 0;
						}
						if (phase.ContainsKey("extratime"))
						{
							compPhase.extratime = bool.Parse(phase["extratime"].ToString());
						}
						else
						{
							compPhase.extratime = false;
						}
						// With no explicit value, penalties are on only for direct-match phases.
						if (phase.ContainsKey("penalties"))
						{
							compPhase.penalties = bool.Parse(phase["penalties"].ToString());
						}
						else if (compPhase.type == CompetitionPhaseType.DirectMatches)
						{
							compPhase.penalties = true;
						}
						else
						{
							compPhase.penalties = false;
						}
						if (phase.ContainsKey("numWinnersPerGroup"))
						{
							compPhase.numWinnersPerGroup = int.Parse(phase["numWinnersPerGroup"].ToString());
						}
						else
						{
							compPhase.numWinnersPerGroup = 0;
						}
						if (phase.ContainsKey("numPotentialWinnersPerGroup"))
						{
							compPhase.numPotentialWinnersPerGroup = int.Parse(phase["numPotentialWinnersPerGroup"].ToString());
						}
						else
						{
							compPhase.numPotentialWinnersPerGroup = 0;
						}
						if (phase.ContainsKey("numPotentialLoosersPerGroup"))
						{
							compPhase.numPotentialLoosersPerGroup = int.Parse(phase["numPotentialLoosersPerGroup"].ToString());
						}
						else
						{
							compPhase.numPotentialLoosersPerGroup = 0;
						}
						if (phase.ContainsKey("numDeepLoosersPerGroup"))
						{
							compPhase.numDeepLoosersPerGroup = int.Parse(phase["numDeepLoosersPerGroup"].ToString());
						}
						else
						{
							compPhase.numDeepLoosersPerGroup = 0;
						}
						if (phase.ContainsKey("maxNumTeamsPerGroup"))
						{
							compPhase.maxNumTeamsPerGroup = int.Parse(phase["maxNumTeamsPerGroup"].ToString());
						}
						else
						{
							compPhase.maxNumTeamsPerGroup = 0;
						}
						if (phase.ContainsKey("winnersRankOrder"))
						{
							compPhase.winnersRankOrder = int.Parse(phase["winnersRankOrder"].ToString());
						}
						else
						{
							compPhase.winnersRankOrder = 0;
						}
						if (phase.ContainsKey("potWinnersRankOrder"))
						{
							compPhase.potWinnersRankOrder = int.Parse(phase["potWinnersRankOrder"].ToString());
						}
						else
						{
							compPhase.potWinnersRankOrder = 0;
						}
						if (phase.ContainsKey("potLoosersRankOrder"))
						{
							compPhase.potLoosersRankOrder = int.Parse(phase["potLoosersRankOrder"].ToString());
						}
						else
						{
							compPhase.potLoosersRankOrder = 0;
						}
						if (phase.ContainsKey("loosersRankOrder"))
						{
							compPhase.loosersRankOrder = int.Parse(phase["loosersRankOrder"].ToString());
						}
						else
						{
							compPhase.loosersRankOrder = 0;
						}
						if (phase.ContainsKey("deepLoosersRankOrder"))
						{
							compPhase.deepLoosersRankOrder = int.Parse(phase["deepLoosersRankOrder"].ToString());
						}
						else
						{
							compPhase.deepLoosersRankOrder = 0;
						}
						
						// Every phase starts with an empty schedule list.
						List<CompSchedulingInstruction> temporarySchedule = new List<CompSchedulingInstruction>();
						compPhase.schedule = temporarySchedule;
						
						if (compPhase.outcome == CompetitionPhaseOutcome.Final)
						{
							hasFinal = true;
						}
						
						competitionDataInfo.phases.Add(compPhase);
					}
					
					// When no phase is marked Final, the last phase becomes the Final. An empty
					// phases array fails here, because index Count - 1 is -1.
					if (!hasFinal)
					{
						CompetitionPhaseData finalPhase = competitionDataInfo.phases[competitionDataInfo.phases.Count - 1];
						finalPhase.outcome = CompetitionPhaseOutcome.Final;
					}
					
					competitionDataInfos.Add(competitionDataInfo);
				}
			}
			
			// The same relative path as the resources, read from the data path with ".txt" added.
			string saveGamePath = SaveDirectory + Path.AltDirectorySeparatorChar + SaveFile;
			char[] saveGameCharData = FilesUtility.ReadFromDataPathToChar(saveGamePath + ".txt");
			string jsonSaveText = null;
			haveSaveGame = false;
			if (saveGameCharData != null)
			{
				// Each character is XORed with a fixed character to recover the JSON text before
				// it is validated.
				saveGameCharData = FilesUtility.XOR(saveGameCharData, '&');
				jsonSaveText = new string(saveGameCharData);
				saveGameCharData = null;
				haveSaveGame = true;
				if (FilesUtility.ValidateJson(jsonSaveText))
				{
					Dictionary<string, object> itemsList = Json.Deserialize(jsonSaveText) as Dictionary<string, object>;
					List<object> competitions = (List<object>)itemsList["competitions"];
					for (int i = 0; i < competitions.Count; i++)
					{
						Dictionary<string, object> itemValues = competitions[i] as Dictionary<string, object>;
						// Every definition whose id matches is updated, so an id that appears in
						// several resource files gets the saved country in each of them.
						for (int c = 0; c < competitionDataInfos.Count; c++)
						{
							if (competitionDataInfos[c].id == itemValues["id"].ToString())
							{
								if (itemValues.ContainsKey("countryId"))
								{
									// The entry is read, changed and stored back into the list,
									// which is how the change reaches the list when the info is a
									// value type.
									CompetitionData.CompetitionDataInfo compData = competitionDataInfos[c];
									// The save holds the int that SaveElement wrote, so it is
									// parsed as an int here, not hashed like the resource string.
									compData.countryId = int.Parse(itemValues["countryId"].ToString());
									competitionDataInfos[c] = compData;
								}
							}
						}
					}
				}
			}
			
			// Cleared only after parsing and save merging are done, so an exception in those steps
			// leaves the previous items in place.
			ItemList.Clear();
			
			for (int i = 0; i < competitionDataInfos.Count; i++)
			{
				CompetitionData competitionData = new CompetitionData(competitionDataInfos[i]);
				ItemList.Add(competitionData);
			}

			// For each league, count its own nonzero kinds (direct and playoff promotion, direct
			// and playout relegation, at most 4). Then add the links from other competitions of
			// the same type, country and version: promotion from level + 1 and relegation from
			// level - 1. Example: a level 2 league with 3 direct promotions and 2 direct
			// relegations scores 2. A level 3 league with direct promotion and a level 1 league
			// with direct relegation raise it to 4.
			for (int m = 0; m < ItemList.Count; m++)
			{
				CompetitionData comp = ItemList[m] as CompetitionData;
				if (comp.MacroType == CompetitionMacroType.League)
				{
					int numPromotionsAndRelegations = 0;
					if (comp.NumDirectPromotion > 0) numPromotionsAndRelegations++;
					if (comp.NumDirectRelegation > 0) numPromotionsAndRelegations++;
					if (comp.NumPlayoffPromotion > 0) numPromotionsAndRelegations++;
					if (comp.NumPlayoutRelegation > 0) numPromotionsAndRelegations++;
					for (int n = 0; n < ItemList.Count; n++)
					{
						if (m != n)
						{
							CompetitionData seco = ItemList[n] as CompetitionData;
							if (seco.Type == comp.Type && seco.CountryId == comp.CountryId && seco.Version == comp.Version)
							{
								if (seco.NumDirectPromotion > 0 && seco.Level == comp.Level + 1) numPromotionsAndRelegations++;
								if (seco.NumDirectRelegation > 0 && seco.Level == comp.Level - 1) numPromotionsAndRelegations++;
								if (seco.NumPlayoffPromotion > 0 && seco.Level == comp.Level + 1) numPromotionsAndRelegations++;
								if (seco.NumPlayoutRelegation > 0 && seco.Level == comp.Level - 1) numPromotionsAndRelegations++;
							}
							else if (seco.MacroType == CompetitionMacroType.LeaguePlayoffOrPlayout && comp.Type == CompetitionType.League && seco.Version == comp.Version)
							{
								// The target country string is hashed exactly as countryId was in
								// Load, so equal country strings give equal values.
								if (seco.PromotionLeagueCountry.GetHashCode() == comp.CountryId && seco.PromotionLeagueDivisionNumber == comp.Level) numPromotionsAndRelegations++;
								if (seco.RelegationLeagueCountry.GetHashCode() == comp.CountryId && seco.RelegationLeagueDivisionNumber == comp.Level) numPromotionsAndRelegations++;
							}
						}
					}
					(ItemList[m] as CompetitionData).InitNumPromotionsAndRelegations(numPromotionsAndRelegations);
				}
			}
			#endregion
		}
		
		/// <summary>
		/// Returns the first phase marked Final, or else the first phase; an empty list throws.
		/// </summary>
		private CompetitionPhaseData GetFinalPhase(List<CompetitionPhaseData> phases)
		{
			for (int i = 0; i < phases.Count; i++)
			{
				if (phases[i].outcome == CompetitionPhaseOutcome.Final)
				{
					return phases[i];
				}
			}
			return phases[0];
		}
	}
}
