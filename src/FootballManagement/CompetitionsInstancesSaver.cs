/*
 * Saves and loads competition instances as JSON-shaped dictionaries, one entry per instance in the
 * base class's ItemList. SaveElement flattens a CompetitionInstanceData into nested dictionaries
 * and lists: top-level fields, then the overall ranking, and, once phases are simulated, each
 * phase's groups with matches, rankings, winners and losers. Load reads the file for the current
 * save sub-slot, XORs each character with a fixed key, checks the text with ValidateJson, parses
 * it with MiniJSON, and rebuilds CompetitionInstanceDataInfo records. It then replaces ItemList
 * with new CompetitionInstanceData objects. HaveSaveGame reports whether the last Load found and
 * validated a file.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
namespace FootballManagement
{
	public class CompetitionsInstancesSaver : AutomergeListSaver
	{
		/// <summary>
		/// Set only by Load: false when the file is missing or fails ValidateJson, true once it
		/// parses.
		/// </summary>
		bool haveSaveGame;
		public CompetitionsInstancesSaver():base()
		{
			GlobalConfSaveDirectory="GlobalConf/Management";
			SaveDirectory="Conf/Management";
			SaveFile="compInst";
			ItemName="compInst";
		}
		public bool HaveSaveGame
		{
			get
			{
				return(haveSaveGame);
			}
		}
		/// <summary>
		/// Casts directly, so an item of another type throws InvalidCastException and a bad index
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public CompetitionInstanceData GetItem(int index)
		{
			return ((CompetitionInstanceData)ItemList[index]);
		}
		/// <summary>
		/// Returns a new list each call; 'as' turns any item that is not a CompetitionInstanceData
		/// into a null entry instead of throwing.
		/// </summary>
		public List<CompetitionInstanceData> GetItems()
		{
			List<CompetitionInstanceData> compInstanceList=new List<CompetitionInstanceData>();
			for(int i=0;i < ItemList.Count;i++)
			{
				compInstanceList.Add(ItemList[i] as CompetitionInstanceData);
			}
			return(compInstanceList);
		}
		public override void SaveElement(ref Dictionary<string,object> itemToSave,int index)
		{
			CompetitionInstanceData data=(CompetitionInstanceData)ItemList[index];
			// Friendly competitions write nothing beyond what the base adds. On load, entries
			// without the "competitionId" key are skipped.
			if(data.Competition.Type == CompetitionType.Friendly)
				return;
			// Most scalar values are stored as strings, while numPromotionsAndRelegations and the
			// ranking ids are stored as ints. Load calls ToString on every value, so it reads both
			// forms the same way.
			itemToSave.Add("competitionId",data.CompetitionId.ToString());
			itemToSave.Add("status",data.Status.ToString());
			itemToSave.Add("year",data.Year.ToString());
			itemToSave.Add("simulation",data.Simulation.ToString());
			// Omitted when zero or negative; on load a missing key leaves the info record's field
			// at its default.
			if(data.NumPromotionsAndRelegations > 0)
				itemToSave.Add("numPromotionsAndRelegations",data.NumPromotionsAndRelegations);
			List<object> rankingToSave=new List<object>();
			List<TeamId> ranking=data.Ranking;
			for(int i=0;i < ranking.Count;i++)
			{
				Dictionary<string,object> teamId=new Dictionary<string,object>();
				teamId.Add("teamId",ranking[i].teamId);
				teamId.Add("countryId",ranking[i].countryId);
				rankingToSave.Add(teamId);
			}
			itemToSave.Add("ranking",rankingToSave);
			// Phases are written only after simulation, so an instance saved earlier loads with
			// phases left unset.
			if(data.PhasesHaveBeenSimulated)
			{
				List<CompetitionInstancePhaseData> phaseList=new List<CompetitionInstancePhaseData>();
				data.GetPhases(ref phaseList);
				
				List<Dictionary<string,object>> phaseListToSave=new List<Dictionary<string,object>>();
				for(int i=0;i < phaseList.Count;i++)
				{
					Dictionary<string,object> phaseData=new Dictionary<string,object>();
					phaseData.Add("status",phaseList[i].status.ToString());
					List<Dictionary<string,object>> groupListToSave=new List<Dictionary<string,object>>();
					if(phaseList[i].groups != null)
					{
						for(int j=0;j < phaseList[i].groups.Count;j++)
						{
							Dictionary<string,object> groupData=new Dictionary<string,object>();
							// Match lists are written only for Complete simulation, and Load reads
							// matches back only under the same condition. Other simulation types
							// keep just rankings, winners and losers per group.
							if(data.Simulation == CompetitionInstanceData.SimulationType.Complete)
							{
								List<Dictionary<string,object>> matchListToSave=new List<Dictionary<string,object>>();
								for(int k=0;k < phaseList[i].groups[j].matches.Count;k++)
								{
									MatchData match=phaseList[i].groups[j].matches[k];
									Dictionary<string,object> matchData=new Dictionary<string,object>();
									matchData.Add("homeTeamId",match.homeTeamId.teamId.ToString());
									matchData.Add("homeCountryId",match.homeTeamId.countryId.ToString());
									matchData.Add("awayTeamId",match.awayTeamId.teamId.ToString());
									matchData.Add("awayCountryId",match.awayTeamId.countryId.ToString());
									Dictionary<string,object> calendarTime=new Dictionary<string,object>();
									calendarTime.Add("week",match.calendarTime.week);
									calendarTime.Add("year",match.calendarTime.year);
									matchData.Add("calendarTime",calendarTime);
									matchData.Add("goalsHomeTeam",match.goalsHomeTeam.ToString());
									matchData.Add("goalsAwayTeam",match.goalsAwayTeam.ToString());
									// -1 marks "no penalty shootout", so the key is written only
									// for a real count; Load restores -1 when the key is absent.
									if(match.penaltyGoalsHomeTeam != -1)
										matchData.Add("penaltyGoalsHomeTeam",match.penaltyGoalsHomeTeam.ToString());
									if(match.penaltyGoalsAwayTeam != -1)
										matchData.Add("penaltyGoalsAwayTeam",match.penaltyGoalsAwayTeam.ToString());
									matchData.Add("open",match.open.ToString());
									matchData.Add("leg",match.leg.ToString());
									// Three states are encoded. No key means the skill was never
									// set, "none" means it was set to null, and any other text
									// holds the enum name.
									if(match.didSetInadequateSkill)
									{
										if(match.inadequateSkill == null)
											matchData.Add("inadequateSkill","none");
										else
											matchData.Add("inadequateSkill",match.inadequateSkill.ToString());
									}
									matchListToSave.Add(matchData);
								}
								groupData.Add("matches",matchListToSave);
							}
							List<Dictionary<string,object>> rankingListToSave=new List<Dictionary<string,object>>();
							// A null group ranking writes no "ranking" key at all, which on load
							// leaves the group's ranking at its default instead of an empty list.
							if(phaseList[i].groups[j].ranking != null)
							{
								for(int k=0;k < phaseList[i].groups[j].ranking.Count;k++)
								{
									RankingData ranking_=phaseList[i].groups[j].ranking[k];
									Dictionary<string,object> rankingData=new Dictionary<string,object>();
									rankingData.Add("teamId",ranking_.teamId.teamId.ToString());
									rankingData.Add("countryId",ranking_.teamId.countryId.ToString());
									rankingData.Add("score",ranking_.score.ToString());
									rankingListToSave.Add(rankingData);
								}
								groupData.Add("ranking",rankingListToSave);
							}
							if(phaseList[i].groups[j].winnerIds != null)
							{
								List<object> winnersToSave=new List<object>();
								for(int k=0;k < phaseList[i].groups[j].winnerIds.Count;k++)
								{
									Dictionary<string,object> winnerId=new Dictionary<string,object>();
									winnerId.Add("teamId",phaseList[i].groups[j].winnerIds[k].teamId);
									winnerId.Add("countryId",phaseList[i].groups[j].winnerIds[k].countryId);
									winnersToSave.Add(winnerId);
								}
								groupData.Add("winners",winnersToSave);
							}
							if(phaseList[i].groups[j].loosersIds != null)
							{
								List<object> loosersToSave=new List<object>();
								for(int k=0;k < phaseList[i].groups[j].loosersIds.Count;k++)
								{
									Dictionary<string,object> looserId=new Dictionary<string,object>();
									looserId.Add("teamId",phaseList[i].groups[j].loosersIds[k].teamId);
									looserId.Add("countryId",phaseList[i].groups[j].loosersIds[k].countryId);
									loosersToSave.Add(looserId);
								}
								groupData.Add("loosers",loosersToSave);
							}
							groupListToSave.Add(groupData);
						}
						// A phase with null groups gets no "groups" key, but Load always gives it
						// an empty groups list, so null becomes empty on reload.
						phaseData.Add("groups",groupListToSave);
					}
					phaseListToSave.Add(phaseData);
				}
				itemToSave.Add("phases",phaseListToSave);
			}
		}
		public override void Load()
		{
			// The path is relative to the current save sub-slot; ".txt" is appended when reading
			// and when deleting.
			string filePath=SaveManager.CurrentSaveSubSlotPath()+Path.AltDirectorySeparatorChar+SaveFile;
			char[] mainArray=FilesUtility.ReadFromDataPathToChar(filePath+".txt");
			haveSaveGame=false;
			List<CompetitionInstanceData.CompetitionInstanceDataInfo> entireSaveItemList=new List<CompetitionInstanceData.CompetitionInstanceDataInfo>();
			if(mainArray != null)
			{
				// Each character is XORed with the key character before JSON validation, and the
				// buffer is dropped right after so its memory can be reclaimed.
				mainArray=FilesUtility.XOR(mainArray,'&');
				string stringToParse=new string(mainArray);
				mainArray=null;
				if(FilesUtility.ValidateJson(stringToParse))
				{
					haveSaveGame=true;
					Dictionary<string,object> saveContentDictionary=MiniJSON.Json.Deserialize(stringToParse) as Dictionary<string,object>;
					stringToParse=null;
					// Expects the root object to hold a list under ItemName; a missing key or a
					// non-list value throws here.
					List<object> itemList=(List<object>)saveContentDictionary[ItemName];
					for(int i=0;i < itemList.Count;i++)
					{
						IDictionary<string,object> item=itemList[i] as IDictionary<string,object>;
						// Entries written without this key (friendlies, per SaveElement) are
						// dropped, so friendly instances are not restored.
						if(!item.ContainsKey("competitionId"))
							continue;
						CompetitionInstanceData.CompetitionInstanceDataInfo data=new CompetitionInstanceData.CompetitionInstanceDataInfo();
						// The "id" key is not written by SaveElement itself and is required here;
						// its absence throws KeyNotFoundException.
						data.id=item["id"].ToString();
						data.competitionId=int.Parse(item["competitionId"].ToString());
						data.status=(CompetitionStatus)Enum.Parse(typeof(CompetitionStatus),item["status"].ToString());
						data.year=int.Parse(item["year"].ToString());
						data.simulation=(CompetitionInstanceData.SimulationType)Enum.Parse(typeof(CompetitionInstanceData.SimulationType),item["simulation"].ToString());
						if(item.ContainsKey("numPromotionsAndRelegations"))
						{
							data.numPromotionsAndRelegations=int.Parse(item["numPromotionsAndRelegations"].ToString());
						}
						data.ranking=new List<TeamId>();
						if(item.ContainsKey("ranking"))
						{
							List<object> rankingList=(List<object>)item["ranking"];
							for(int j=0;j < rankingList.Count;j++)
							{
								IDictionary<string,object> team=(IDictionary<string,object>)rankingList[j];
								int teamId=int.Parse(team["teamId"].ToString());
								int countryId=int.Parse(team["countryId"].ToString());
								data.ranking.Add(new TeamId(teamId,countryId));
							}
						}
						// Entries holding "rankingFullIds" are accepted, but nothing from that
						// list is read into the record.
						if(item.ContainsKey("rankingFullIds"))
						{
							List<object> rankingFullIds=(List<object>)item["rankingFullIds"];
							for(int j=0;j < rankingFullIds.Count;j++)
							{
							}
						}
						if(item.ContainsKey("phases"))
						{
							data.phases=new List<CompetitionInstancePhaseData>();
							List<object> phaseList=(List<object>)item["phases"];
							for(int j=0;j < phaseList.Count;j++)
							{
								IDictionary<string,object> phase=(IDictionary<string,object>)phaseList[j];
								CompetitionInstancePhaseData phaseData=new CompetitionInstancePhaseData();
								phaseData.status=(CompetitionStatus)Enum.Parse(typeof(CompetitionStatus),phase["status"].ToString());
								// Initialised before the key check so every loaded phase has a
								// non-null groups list, even when none were saved.
								phaseData.groups=new List<CompetitionInstanceGroup>();
								if(phase.ContainsKey("groups"))
								{
									List<object> groupList=(List<object>)phase["groups"];
									for(int k=0;k < groupList.Count;k++)
									{
										IDictionary<string,object> group=(IDictionary<string,object>)groupList[k];
										CompetitionInstanceGroup groupData=new CompetitionInstanceGroup();
										if(data.simulation == CompetitionInstanceData.SimulationType.Complete)
										{
											groupData.matches=new List<MatchData>();
											if(group.ContainsKey("matches"))
											{
												List<object> matchList=(List<object>)group["matches"];
												for(int l=0;l < matchList.Count;l++)
												{
													IDictionary<string,object> match=(IDictionary<string,object>)matchList[l];
													MatchData matchData=new MatchData();
													int homeTeamId=int.Parse(match["homeTeamId"].ToString());
													int homeCountryId=int.Parse(match["homeCountryId"].ToString());
													matchData.homeTeamId=new TeamId(homeTeamId,homeCountryId);
													int awayTeamId=int.Parse(match["awayTeamId"].ToString());
													int awayCountryId=int.Parse(match["awayCountryId"].ToString());
													matchData.awayTeamId=new TeamId(awayTeamId,awayCountryId);
													matchData.open=bool.Parse(match["open"].ToString());
													// Missing goal counts default to 0, but "open",
													// "calendarTime" and "leg" are required and throw if
													// absent.
													if(match.ContainsKey("goalsHomeTeam"))
														matchData.goalsHomeTeam=int.Parse(match["goalsHomeTeam"].ToString());
													else
														matchData.goalsHomeTeam=0;
													if(match.ContainsKey("goalsAwayTeam"))
														matchData.goalsAwayTeam=int.Parse(match["goalsAwayTeam"].ToString());
													else
														matchData.goalsAwayTeam=0;
													if(match.ContainsKey("penaltyGoalsHomeTeam"))
														matchData.penaltyGoalsHomeTeam=int.Parse(match["penaltyGoalsHomeTeam"].ToString());
													else
														matchData.penaltyGoalsHomeTeam=-1;
													if(match.ContainsKey("penaltyGoalsAwayTeam"))
														matchData.penaltyGoalsAwayTeam=int.Parse(match["penaltyGoalsAwayTeam"].ToString());
													else
														matchData.penaltyGoalsAwayTeam=-1;
													IDictionary<string,object> calendarTime=(IDictionary<string,object>)match["calendarTime"];
													matchData.calendarTime=new WeekOfYear();
													matchData.calendarTime.week=int.Parse(calendarTime["week"].ToString());
													matchData.calendarTime.year=int.Parse(calendarTime["year"].ToString());
													matchData.leg=(CompetitionLeg)Enum.Parse(typeof(CompetitionLeg),match["leg"].ToString());
													if(match.ContainsKey("inadequateSkill"))
													{
														matchData.didSetInadequateSkill=true;
														// The literal "none" is checked before Enum.Parse,
														// because it is the null marker and not an enum
														// name.
														if(match["inadequateSkill"].ToString() == "none")
															matchData.inadequateSkill=null;
														else
															matchData.inadequateSkill=(PlayerData.PlayerFootballSkill)Enum.Parse(typeof(PlayerData.PlayerFootballSkill),match["inadequateSkill"].ToString());
													}
													else
													{
														matchData.didSetInadequateSkill=false;
														matchData.inadequateSkill=null;
													}
													groupData.matches.Add(matchData);
												}
											}
										}
										if(group.ContainsKey("ranking"))
										{
											groupData.ranking=new List<RankingData>();
											List<object> rankingList=(List<object>)group["ranking"];
											for(int l=0;l < rankingList.Count;l++)
											{
												IDictionary<string,object> ranking=(IDictionary<string,object>)rankingList[l];
												RankingData rankingData=new RankingData();
												int teamId=int.Parse(ranking["teamId"].ToString());
												int countryId=int.Parse(ranking["countryId"].ToString());
												rankingData.teamId=new TeamId(teamId,countryId);
												rankingData.score=int.Parse(ranking["score"].ToString());
												groupData.ranking.Add(rankingData);
											}
										}
										if(group.ContainsKey("winners"))
										{
											groupData.winnerIds=new List<TeamId>();
											List<object> winnerList=(List<object>)group["winners"];
											for(int l=0;l < winnerList.Count;l++)
											{
												IDictionary<string,object> winnerId=(IDictionary<string,object>)winnerList[l];
												int teamId=int.Parse(winnerId["teamId"].ToString());
												int countryId=int.Parse(winnerId["countryId"].ToString());
												groupData.winnerIds.Add(new TeamId(teamId,countryId));
											}
										}
										if(group.ContainsKey("loosers"))
										{
											groupData.loosersIds=new List<TeamId>();
											List<object> looserList=(List<object>)group["loosers"];
											for(int l=0;l < looserList.Count;l++)
											{
												IDictionary<string,object> looserId=(IDictionary<string,object>)looserList[l];
												int teamId=int.Parse(looserId["teamId"].ToString());
												int countryId=int.Parse(looserId["countryId"].ToString());
												groupData.loosersIds.Add(new TeamId(teamId,countryId));
											}
										}
										phaseData.groups.Add(groupData);
									}
								}
								data.phases.Add(phaseData);
							}
						}
						entireSaveItemList.Add(data);
					}
				}
			}
			// Cleared even when no file was read, so a failed or empty load leaves the saver with
			// no items instead of stale ones.
			ItemList.Clear();
			for(int i=0;i < entireSaveItemList.Count;i++)
			{
				// Each record is wrapped in a fresh CompetitionInstanceData; records keep the
				// order they had in the file, minus the skipped entries.
				CompetitionInstanceData compInst=new CompetitionInstanceData(entireSaveItemList[i],false);
				ItemList.Add(compInst);
			}
		}
		public void Delete()
		{
			string filePath=SaveManager.CurrentSaveSubSlotPath()+Path.AltDirectorySeparatorChar+SaveFile;
			// Existence is checked against the full path under Application.persistentDataPath,
			// while the delete call takes the relative path; a missing file is left alone without
			// error.
			if(File.Exists(Application.persistentDataPath+Path.AltDirectorySeparatorChar+filePath+".txt"))
				FilesUtility.DeleteFileAtDataPath(filePath+".txt");
		}
	}
}
