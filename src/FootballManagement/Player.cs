/*
 * Wraps one PlayerData record as the runtime player object that the rest of the game queries and
 * listens to. While observing (Main players from construction, others after ObserveData(On)), it
 * subscribes to the PlayerData events and re-raises most of them unchanged. Contract, level, item,
 * consumable and skill events also refresh local caches or write level-up results into
 * lastEndedMatchConsequences. InitReferences must run after construction: it rebuilds the
 * PlayerContract wrappers from data, the country, the item and skill caches and the set of signed
 * teams, which UpdateTeams keeps registered with each Team. Derived values such as Prestige,
 * sponsor appeal, staff modifiers and equipped skills are computed on demand from data and the
 * ManagementDataManager singleton, alongside per-match state such as single-use shot levels and
 * temporary skill bonuses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace FootballManagement
{
public class Player
{
    /// <summary>
    /// Only Main players start observing PlayerData here; every other type stays detached until
    /// ObserveData(ObserveTurn.On). Contracts, teams, country and caches stay empty until
    /// InitReferences runs.
    /// </summary>
    public Player(FootballManagement.PlayerData data){

        this.data = data;

        if(this.data.Type == PlayerType.Main)
        {
            observingData = true;
            SubscribePlayerDataEvents();
        }else{
            observingData = false;
        }
    }

    /// <summary>
    /// Runs on garbage collection, so its timing is not controlled. UnsubscribePlayerDataEvents
    /// does nothing unless observingData is set. The item unlock handlers are removed from every
    /// item whether or not RegisterToItemsUpdates added them, which standard C# events treat as a
    /// no-op for a handler never added.
    /// </summary>
    ~Player()
    {
        UnsubscribePlayerDataEvents();
        UnregisterToItemsUpdates();
    }

    /// <summary>
    /// Numeric values are shared with PlayerData.PlayerDataChangeType, because HandleDataOnUpdate
    /// converts by casting. A value added or renumbered on one side must match on the other, or
    /// listeners receive the wrong member.
    /// </summary>
    public enum PlayerChangeType
    {
        Personal = 1,
        ShirtNum = 2,
        Stats = 3,
        FootballSkills = 4,
        Staff = 5,
        Statistics = 6,
        Role = 7,
        Look = 8,
        Items = 9,
        Consumables = 10,
        Sponsors = 11,
        Contracts = 12
    }

    /// <summary>
    /// Raised with the change category both when relayed from PlayerData and directly, with
    /// Contracts, after contract changes made in this class.
    /// </summary>
    public event System.Action<PlayerChangeType> OnUpdate;
    public event System.Action<FootballManagement.PlayerData.PlayerStat> OnStatUpdate;
    public event System.Action OnAgeUpdate;
    public event System.Action OnXpUpdate;
    /// <summary>
    /// Receives the old and new level as PlayerData reports them. It fires before items unlocked by
    /// the level-up are announced and before the per-level gold and skill gains are applied.
    /// </summary>
    public event System.Action<int,int> OnLevelChange;
    public event System.Action OnMoneyUpdate;
    public event System.Action OnGoldUpdate;
    public event System.Action OnHappinessUpdate;
    public event System.Action OnSponsorsRelationUpdate;
    public event System.Action OnEnergyUpdate;
    public event System.Action OnCreditsUpdate;
    public event System.Action OnInjuryLevelUpdate;
    public event System.Action<bool,PlayerData.ReasonHasHealthToPlayChanged> OnHasHealthToPlayChange;

    public event System.Action<FootballManagement.PlayerData.PlayerFootballSkill> OnFootballSkillUpdate;
    public event System.Action OnPowerUpdate;
    public event System.Action OnControlUpdate;
    public event System.Action OnTechniqueUpdate;
    public event System.Action OnEnduranceUpdate;
    public event System.Action OnVisionUpdate;

    public event System.Action OnNameUpdate;
    public event System.Action OnSurnameUpdate;
    public event System.Action OnShirtNumUpdate;
    public event System.Action OnRoleUpdate;

    public event System.Action<PlayerData.PlayerLookElement> OnLookUpdate;
    public event System.Action OnEyesColorUpdate;
    public event System.Action OnHairColorUpdate;
    public event System.Action OnSkinColorUpdate;
    public event System.Action OnHeadTypeUpdate;
    public event System.Action OnHeightUpdate;
    public event System.Action OnMusclesUpdate;

    public event System.Action<FootballManagement.PlayerData.PlayerStaffElement> OnStaffUpdate;

    public event System.Action<PlayerData.ItemsUpdateType, int> OnItemsUpdate;
    /// <summary>
    /// Raised with items that became buyable. LevelUp batches every locked item whose unlock level
    /// was crossed; Unlock carries the single item whose OnItemUnlocked fired.
    /// </summary>
    public event System.Action<List<PlayerItemData>, NewPurchaseableItemReason> OnNewPurchaseableItems;
    public enum NewPurchaseableItemReason{
        LevelUp = 1,
        Unlock = 2
    }

    public event System.Action<PlayerData.ConsumableUpdateType, int> OnConsumableUpdate;

    public event System.Action<int> OnItemAddedUpdate;
    public event System.Action<int> OnItemRemovedUpdate;

    public event System.Action OnStatisticsUpdate;

    public event System.Action<PlayerData.PlayerEffect> OnEffectUpdate;
    public event System.Action OnIceSprayEffectUpdate;

    /// <summary>
    /// Raised for single contract changes. While a contracts macro sequence is open, matching
    /// changes relayed from PlayerData are held, and only the last one is sent when the sequence
    /// ends.
    /// </summary>
    public event System.Action<PlayerData.ContractChangeType, PlayerContract> OnContractUpdate;
    /// <summary>
    /// Raised only by SendGeneratedPlayerContractsInNegotiationEvent and
    /// SendFailedAllNegotiatingContractsEvent, with no contract attached.
    /// </summary>
    public event System.Action<ContractsUpdate> OnContractsUpdate;
    public enum ContractsUpdate{
        NewContractsInNegotiation = 1,
        FailedAllNegotiatingContracts = 2
    }

    /// <summary>
    /// Relayed from the teams of signed contracts for non-CPU players only, since UpdateTeams
    /// subscribes only for them.
    /// </summary>
    public event System.Action<TeamId,int> OnWonCompetition;
    public event System.Action<TeamId,int> OnCompletedCompetition;

    public event System.Action<CompetitionData,int> OnCompetitionOutOfScope;

    public event System.Action<PlayerData.PlayerFootballSkill,int> OnTrainedSkill;

    /// <summary>
    /// Raised by CompletedMatch only for MatchSimulationType.Complete.
    /// </summary>
    public event System.Action<MatchSimulationType,Match> OnCompletedMatch;

    public event System.Action<Utils.ChallengeType> OnCompletedChallenge;

    public event System.Action OnNewChallengeAvailable;
    
    public event System.Action<TeamId, PlayerData.StartAgentNegotiationResult> OnStartedAgentNegotiation;
    
    public event System.Action<TeamId> OnStoppedAgentNegotiation;
    
    /// <summary>
    /// Per-match opportunity bonuses written by GrantOpportunitiesAttack, GrantOpportunitiesDefense
    /// and GrantOpportunitiesOverall; the three properties below only expose them.
    /// </summary>
    private int opportunitiesAttackBonus;
    private int opportunitiesDefenseBonus;
    private int opportunitiesOverallBonus;
    
    public int OpportunitiesAttackBonus { get { return opportunitiesAttackBonus; } }
    public int OpportunitiesDefenseBonus { get { return opportunitiesDefenseBonus; } }
    public int OpportunitiesOverallBonus { get { return opportunitiesOverallBonus; } }

        public PlayerData Data
    {
        get
        {
            return this.data;
        }
    }

    /// <summary>
    /// Besides storing the value, the setter copies it into the national slot for the three nations
    /// cup types, or into the league slot for street, regular, feeder, playoff and playout leagues.
    /// Any other competition type updates only the last ended match and leaves both slots as they
    /// were.
    /// </summary>
    public EndMatchPlayerConsequences LastEndedMatchConsequences
    {
        get{
            return this.lastEndedMatchConsequences;
        }
        set{
            this.lastEndedMatchConsequences = value;

            if(
                value.competitionType == CompetitionType.ContinentalNationsCup
                || value.competitionType == CompetitionType.ContinentalNationsUnderCup
                || value.competitionType == CompetitionType.GlobalNationsCup
            )
            {
                this.lastNationalMatchConsequences = value;
            }
            else if(
                value.competitionType == CompetitionType.StreetLeague
                || value.competitionType == CompetitionType.League
                || value.competitionType == CompetitionType.FeederLeague
                || value.competitionType == CompetitionType.LeaguePlayoff
                || value.competitionType == CompetitionType.LeaguePlayout
            )
            {
                this.lastLeagueMatchConsequences = value;
            }
        }
    }

    private EndMatchPlayerConsequences lastEndedMatchConsequences;

    private EndMatchPlayerConsequences lastNationalMatchConsequences;

    public EndMatchPlayerConsequences LastLeagueMatchConsequences
    {
        get{
            return this.lastLeagueMatchConsequences;
        }
        set{
            this.lastLeagueMatchConsequences = value;
        }
    }

    public EndMatchPlayerConsequences LastNationalMatchConsequences
    {
        get{
            return this.lastNationalMatchConsequences;
        }
        set{
            this.lastNationalMatchConsequences = value;
        }
    }

    private EndMatchPlayerConsequences lastLeagueMatchConsequences;

    /// <summary>
    /// Reads the result from the last stored league consequences, which only the
    /// LastEndedMatchConsequences setter or the LastLeagueMatchConsequences setter assign.
    /// </summary>
    public FootballManagement.TeamMatchResult LastLeagueMatchResult
    {
        get{
            return lastLeagueMatchConsequences.result;
        }
    }

    public FootballManagement.TeamMatchResult LastNationalMatchResult
    {
        get{
            return lastNationalMatchConsequences.result;
        }
    }

    public Match LastMatchOfOwnTeam
    {
        get{
            return this.lastMatchOfOwnTeam;
        }
        set{
            this.lastMatchOfOwnTeam = value;
        }
    }

    private Match lastMatchOfOwnTeam;

    public ForceCountryTeamContractNegotiation EndOfSeasonForceContract
    {
        get{
            return this.endOfSeasonForceContract;
        }
        set{
            this.endOfSeasonForceContract = value;
        }
    }

    private ForceCountryTeamContractNegotiation endOfSeasonForceContract;

    public int EndOfSeasonContractsPrestigeBonus
    {
        get{
            return this.endOfSeasonContractsPrestigeBonus;
        }
        set{
            this.endOfSeasonContractsPrestigeBonus = value;
        }
    }

    private int endOfSeasonContractsPrestigeBonus;

    public Country Country
    {
        get
        {
            return country;
        }
    }

    public List<PlayerContract> Contracts
    {
        get
        {
            return contracts;
        }
    }

    /// <summary>
    /// Sum of Style over all owned items, cached by UpdateItemsEnergyRegenerationAndStyle; it stays
    /// at zero until InitReferences or an items update fills it.
    /// </summary>
    public int Style 
    {
        get 
        {
            return ItemsStyle;
        }
    }

    public int Wealth
    {
        get
        {
            int wealth = data.Stats.money;

            List<int> itemsIds = new List<int>();
            data.GetItemsIds(ref itemsIds);
            for (int i = 0; i < itemsIds.Count; i++)
            {
                int itemId = itemsIds[i];

                Debug.Log("Player.Wealth impelementation is incomplete (item id = " + itemId + ")");
            }

            return wealth;
        }
    }

    /// <summary>
    /// Sum of EnergyRestore over all owned items, taken from the same cache as Style.
    /// </summary>
    public int Regeneration
    { 
        get
        {
            return ItemsEnergyRegeneration;
        }
    }

    /// <summary>
    /// Returns the first signed contract whose contractor is a Club, FeederClub, Street or Tutorial
    /// team, so a national contract never counts. With no such contract it returns null, and Club,
    /// ClubPrestige and CurrentLeague fall back to null or zero.
    /// </summary>
    public PlayerContract SignedClubContract
    {
        get
        {
            for (int i = 0; i < contracts.Count; i++)
            {
                PlayerContract contract = contracts[i];
                if (contract.Data.phase == ContractPhase.Signed)
                {
                    switch (contract.Contractor.Data.Type)
                    {
                    case TeamType.Club:
                        return contract;
                    case TeamType.FeederClub:
                        return contract;
                    case TeamType.Street:
                        return contract;
                    case TeamType.Tutorial:
                        return contract;
                    default:
                        break;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// A national contract counts only when it is signed and the national team's country equals the
    /// player's own CountryId; a signed contract with another country's national team is skipped.
    /// </summary>
    public PlayerContract NationalContract
    {
        get
        {
            for (int i = 0; i < contracts.Count; i++)
            {
                PlayerContract contract = contracts[i];
                if (contract.Contractor.Data.Type == TeamType.National)
                {
                    if (contract.Data.phase == ContractPhase.Signed
                        && contract.Contractor.Data.CountryId == data.CountryId)
                    {
                        return contract;
                    }
                }
            }

            return null;
        }
    }

    public FootballManagement.Team Club
    {
        get
        {
            PlayerContract signedClubContract = SignedClubContract;
            if(signedClubContract == null)
            {
                return null;
            }

            return signedClubContract.Contractor;
        }
    }

    /// <summary>
    /// Zero without a club, a value that feeds straight into Prestige.
    /// </summary>
    public int ClubPrestige
    {
        get 
        {
            Team club = Club;
            if(club == null)
            {
                return 0;
            }
            return club.Prestige;
        }
    }

    public FootballManagement.Team NationalTeam
    {
        get
        {
            PlayerContract nationalContract = NationalContract;
            if(nationalContract == null)
            {
                return null;
            }

            return nationalContract.Contractor;
        }
    }

    /// <summary>
    /// Returns a new list, so callers cannot alter the tracked set that UpdateTeams diffs against;
    /// the Team objects inside are the same instances.
    /// </summary>
    public List<Team> Teams
    {
        get
        {
            return new List<Team>(teams);
        }
    }

    /// <summary>
    /// Sums club prestige, the season average vote times 20 (truncated), twice the level and the
    /// truncated average football skill, divides by 6 and never returns less than 1. Example: club
    /// 50, vote 6.5 gives 130, level 10 gives 20, skills 40; (50+130+20+40)/6 = 240/6 = 40.
    /// </summary>
    public int Prestige
    {
        get
        {
            PlayerCategoryStatistics seasonStatistics = data.GetStatistics(GameModeCategory.Season);

            int prestige = Mathf.Max((ClubPrestige + (int)(seasonStatistics.AverageVote*20f) + (data.Stats.Level * 2) + (int)data.FootballSkills.AverageValue)/6,1);

            return prestige;
        }
    }

    public int HeadBlendshapeId
    { 
        get
        {            
            return headBlendshapeId;
        }
        set
        {
            headBlendshapeId = value;
        }
    }

    /// <summary>
    /// CPU players query the data manager on every read. Other players get the list cached by
    /// UpdateScheduledMatches, which is null until that method has run.
    /// </summary>
    public List<Match> ScheduledMatches
    {
        get
        {
            if (data.Type == PlayerType.CPU)
            {
                return ManagementDataManager.GetInstance().GetOpenPlayerMatches(this);
            }
            else
            {
                return scheduledMatches;
            }
        }
    }

    /// <summary>
    /// Resolves every owned consumable by id and keeps those flagged equipped, across all
    /// consumable types; CPU players get an empty list. A new list is built on every read.
    /// </summary>
    public List<ConsumableData> EquippedConsumables
    {
        get
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();

            List<ConsumableData> equipped = new List<ConsumableData>();

            if (data.Type != PlayerType.CPU)
            {
                Dictionary<ConsumableType, List<PlayerConsumable>> consumablesByType = new Dictionary<ConsumableType, List<PlayerConsumable>>();
                data.GetConsumables(ref consumablesByType);
                foreach (KeyValuePair<ConsumableType, List<PlayerConsumable>> item in consumablesByType)
                {
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        int consumableId = item.Value[i].id;
                        ConsumableData consumableData = dataManager.GetConsumableById(consumableId);

                        PlayerConsumable playerConsumableData = item.Value[i];
                        if (playerConsumableData.equipped)
                        {
                            equipped.Add(consumableData);
                        }
                    }
                }
            }

            return equipped;
        }
    }

    /// <summary>
    /// CPU players get their base skills with no equipment. For others the equipped cache is
    /// recomputed on each read, and during an online friendly knockout match the skills set through
    /// SetOnlineSkills replace the local ones entirely.
    /// </summary>
    public FootballSkillsData FootballSkillsWithEquip
    {
        get
        {
            if (data.Type == PlayerType.CPU)
            {
                return data.FootballSkills;
            }

            UpdateFootballSkillsWithEquip();

            if( IsPlayingOnlineMatch ){
                return onlineSkills;
            }else{
                return footballSkillsWithEquip;
            }
        }
    }

    /// <summary>
    /// Same as FootballSkillsWithEquip plus the temporary bonuses from the Grant*Bonus methods. In
    /// an online match the online skills are returned without those bonuses.
    /// </summary>
    public FootballSkillsData FootballSkillsWithEquipAndTempMod
    {
        get
        {
            if (data.Type == PlayerType.CPU)
            {
                return data.FootballSkills;
            }

            UpdateFootballSkillsWithEquip();

            if( IsPlayingOnlineMatch ){
                return onlineSkills;
            }else{
                return footballSkillsWithEquip + tempSkillsMod;
            }
        }
    }

    /// <summary>
    /// True only while MatchPlayer has an active match, this player is convocated in one of its
    /// teams, and that match's competition is the online friendly knockout. The checks
    /// short-circuit in that order, so ActiveMatchInPlay is dereferenced only after the null test.
    /// </summary>
    public bool IsPlayingOnlineMatch
    {
        get{
            return 
                MatchPlayer.GetInstance().ActiveMatchInPlay != null
                && MatchPlayer.GetInstance().ActiveMatchInPlay.TeamPlayerIsConvocatedIn( this ) != null
                && MatchPlayer.GetInstance().ActiveMatchInPlay.match.competition.Competition.HashCode == StaticConf.Management.CompetitionsIds.OnlineFriendlyKnockout;
        }
    }

    public int ItemsEnergyRegeneration
    {
        get
        {
            return itemsEnergyRegeneration;
        }
    }
    
    public int ItemsStyle
    {
        get{
            return itemsStyle;
        }
    }
    
    /// <summary>
    /// Scans the owned sponsors with a strict greater-than, so among equal levels the first one
    /// found wins, and a sponsor of level 0 or less is never returned. Null means no sponsor above
    /// level 0, which UpdateSponsors treats as level 0.
    /// </summary>
    public SponsorData HighestLevelSponsor
    {
        get{
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            int highestSponsorLevel = 0; 
            SponsorData highestSponsorData = null;
            
            List<int> sponsorsIds = new List<int>();
            data.GetSponsorsIds(ref sponsorsIds);
            for (int i = 0; i < sponsorsIds.Count; i++)
            {
                SponsorData sponsorData = dataManager.GetSponsorById(sponsorsIds[i]);
                if (sponsorData.Level > highestSponsorLevel)
                {
                    highestSponsorData = sponsorData;
                    highestSponsorLevel = highestSponsorData.Level;
                }
            }           
            
            return highestSponsorData;
        }
    }
    
    /// <summary>
    /// Scales Prestige by 0.75 plus a quarter of the signed club contract's auxiliaryRelation2
    /// (zero without a club contract), then truncates. Example: prestige 40 with auxiliaryRelation2
    /// of 1 gives a factor of 1.0 and an appeal of 40; without a club contract the factor is 0.75
    /// and the appeal is 30.
    /// </summary>
    public int SponsorsAppeal
    {
        get{
            float prestige = Prestige;
            float contractModifier; 
            if( SignedClubContract == null ){
                contractModifier = 0;
            }else{
                contractModifier = SignedClubContract.Data.auxiliaryRelation2;
            }           
            
            float clubMmultiplierFactor = 0.75f + contractModifier * 0.25f;
            
            return (int)( prestige* clubMmultiplierFactor );            
        }
    }

    public int TotSponsorsMoney
    {
        get{
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            int money = 0;
            
            List<int> sponsorsIds = new List<int>();
            data.GetSponsorsIds(ref sponsorsIds);
            for (int i = 0; i < sponsorsIds.Count; i++)
            {
                SponsorData sponsorData = dataManager.GetSponsorById(sponsorsIds[i]);
                money += sponsorData.Money;
            }           
            
            return money;
        }
    }

    /// <summary>
    /// Each physiotherapist level lowers this by 5 and InjuryRecoverTimeModifier by 15, so level 2
    /// gives -10 and -30.
    /// </summary>
    public int InjuryChangeModifier
    {
        get{
            return data.Staff.physiotherapistLevel * -5;
        }
    }

    public int InjuryRecoverTimeModifier
    {
        get{
            return data.Staff.physiotherapistLevel * -15;
        }
    }

    /// <summary>
    /// Grows by 1 per personal coach level up to level 3, then by half a point per level,
    /// truncated. Level 3 gives 3, level 5 gives 3 + 2/2 = 4, and level 6 gives 3 + 1.5 = 4.5, read
    /// as 4.
    /// </summary>
    public int EnergyConsumptionModifier
    {
        get
        {
            if(data.Staff.personalCoachLevel < 4)
            {
                return data.Staff.personalCoachLevel * 1;
            }
            return ((int)( (3f + ((data.Staff.personalCoachLevel-3f)/2f) ) * 1f));
        }
    }

    /// <summary>
    /// Five per personal coach level, so level 4 gives 20.
    /// </summary>
    public int EnergyRestorePostMatchBonus
    {
        get{
            return data.Staff.personalCoachLevel * 5;
        }
    }

    private int TrainingMaxGainablePointsBonus
    {
        get{
            return data.Staff.personalTrainerLevel * 1;
        }
    }

    /// <summary>
    /// One point per personal trainer level on a base of 0, so trainer level 3 gives 3.
    /// </summary>
    public int TrainingMaxGainablePoints
    {
        get{
            int maxPoints =
                0
                + TrainingMaxGainablePointsBonus;
            return maxPoints;
        }
    }

    public int PersonalTrainerMaxGainableLevels
    {
        get
        {
            return GetPersonalTrainerMaxGainableLevels(data.Staff.personalTrainerLevel);
        }
    }

    public int PersonalCoachMaxGainableLevels
    {
        get
        {
            return GetPersonalCoachMaxGainableLevels(data.Staff.personalCoachLevel);
        }
    }
    
    public int MentorMaxGainableLevels
    {
        get
        {
            return GetMentorMaxGainableLevelsBonus(data.Staff.mentorLevel);
        }
    }

    public CompetitionData CurrentLeague
    {
        get
        {
            if (Club == null)
            {
                return null;
            }

            if (Club.Data.Type == TeamType.Tutorial)
            {
                return null;
            }

            return Club.CurrentLeague;
        }
    }

    /// <summary>
    /// Values written here are clamped into 0..70, so setting 85 stores 70 and setting -5 stores 0.
    /// </summary>
    public int ChallengeChance
    {
        get
        {
            return challengeChance;
        }
        set
        {
            challengeChance = Mathf.Clamp(value, 0, 70);
        }
    }

    /// <summary>
    /// A MATCH challenge counts only when the player could be convocated for a friendly
    /// (MayPlayChallengeMatch). Any other defined challenge counts regardless, and UNDEFINED never
    /// does.
    /// </summary>
    public bool HasChallengeHeMayPlay
    {
        get
        {
            return (data.CurrentChallenge == Utils.ChallengeType.MATCH && MayPlayChallengeMatch()) || 
                (data.CurrentChallenge != Utils.ChallengeType.UNDEFINED && data.CurrentChallenge != Utils.ChallengeType.MATCH);
        }
    }

    /// <summary>
    /// The effective level is the higher of the trained persistent level and the single-use grant;
    /// persistent 2 with single-use 4 gives 4.
    /// </summary>
    public int PowerShotLevel
    {
        get
        {
            return Mathf.Max(PersistentPowerShotLevel, singleUsePowerShotLevel);
        }
    }

    public int CurveShotLevel
    {
        get
        {
            return Mathf.Max(PersistentCurveShotLevel, singleUseCurveShotLevel);
        }
    }

    public int FocusLevel
    {
        get
        {
            return Mathf.Max(PersistentFocusLevel, singleUseFocusLevel);
        }
    }

    public bool HasPowerShot
    {
        get
        {
            return HasPersistentPowerShot || HasSingleUsePowerShot;
        }
    }

    public bool HasCurveShot
    {
        get
        {
            return HasPersistentCurveShot || HasSingleUseCurveShot;
        }
    }

    public bool HasFocus
    {
        get
        {
            return HasPersistentFocus || HasSingleUseFocus;
        }
    }

    /// <summary>
    /// Single-use levels granted through the Grant methods. Use* resets them to zero, while the
    /// persistent levels read from SkillsTrainLevel are untouched.
    /// </summary>
    private int singleUsePowerShotLevel;
    private int singleUseCurveShotLevel;
    private int singleUseFocusLevel;

    /// <summary>
    /// Indexes SkillsTrainLevel by the SkillType ordinal: power shot maps to POWER_FEAT, curve shot
    /// to TECHNIQUE_FEAT and focus to CONTROL_FEAT.
    /// </summary>
    public int PersistentPowerShotLevel
    {
        get
        {
            return Data.SkillsTrainLevel[(int)Utils.SkillType.POWER_FEAT];
        }
    }

    public int PersistentCurveShotLevel
    {
        get
        {
            return Data.SkillsTrainLevel[(int)Utils.SkillType.TECHNIQUE_FEAT];
        }
    }

    public int PersistentFocusLevel
    {
        get
        {
            return Data.SkillsTrainLevel[(int)Utils.SkillType.CONTROL_FEAT];
        }
    }

    public bool HasSingleUsePowerShot
    {
        get
        {
            return singleUsePowerShotLevel != 0;
        }
    }

    public bool HasSingleUseCurveShot
    {
        get
        {
            return singleUseCurveShotLevel != 0;
        }
    }

    public bool HasSingleUseFocus
    {
        get
        {
            return singleUseFocusLevel != 0;
        }
    }

    public bool HasPersistentPowerShot
    {
        get
        {
            return PersistentPowerShotLevel != 0;
        }
    }

    public bool HasPersistentCurveShot
    {
        get
        {
            return PersistentCurveShotLevel != 0;
        }
    }

    public bool HasPersistentFocus
    {
        get
        {
            return PersistentFocusLevel != 0;
        }
    }

    /// <summary>
    /// Every handler attached here has a matching removal in UnsubscribePlayerDataEvents; one added
    /// here without its removal would stay on PlayerData after ObserveData(Off). Callers go through
    /// observingData so this never runs twice in a row. Contract changes are taken from
    /// OnContractUpdateHighPriority.
    /// </summary>
    private void SubscribePlayerDataEvents()
    {
        data.OnUpdate += HandleDataOnUpdate;
        data.OnStatUpdate += HandleDataOnStatUpdate;
        data.OnXpUpdate += HandleDataOnXpUpdate;
        data.OnLevelChange += HandleDataOnLevelChange;
        data.OnAgeUpdate += HandleDataOnAgeUpdate;
        data.OnMoneyUpdate += HandleDataOnMoneyUpdate;
        data.OnGoldUpdate += HandleDataOnGoldUpdate;
        data.OnHappinessUpdate += HandleDataOnHappinessUpdate;
        data.OnSponsorsRelationUpdate += HandleDataOnSponsorsRelationUpdate;
        data.OnEnergyUpdate += HandleDataOnEnergyUpdate;
        data.OnCreditsUpdate += HandleDataOnCreditsUpdate;
        data.OnInjuryLevelUpdate += HandleDataOnInjuryLevelUpdate;
        data.OnHasHealthToPlayChange += HandleDataOnHasHealthToPlayChange;

        data.OnFootballSkillUpdate += HandleDataOnFootballSkillUpdate;

        data.OnTrainedSkill += HandleOnTrainedSkill;

        data.OnPowerUpdate += HandleDataOnPowerUpdate;
        data.OnControlUpdate += HandleDataOnControlUpdate;
        data.OnTechniqueUpdate += HandleDataOnTechniqueUpdate;
        data.OnEnduranceUpdate += HandleDataOnEnduranceUpdate;
        data.OnVisionUpdate += HandleDataOnVisionUpdate;

        data.OnNameUpdate += HandleDataOnNameUpdate;
        data.OnSurnameUpdate += HandleDataOnSurnameUpdate;
        data.OnShirtNumUpdate += HandleDataOnShirtNumUpdate;
        data.OnRoleUpdate += HandleDataOnRoleUpdate;

        data.OnLookUpdate += HandleDataOnLookUpdate;
        data.OnEyesColorUpdate += HandleDataOnEyesColorUpdate;
        data.OnHairColorUpdate += HandleDataOnHairsColorUpdate;
        data.OnSkinColorUpdate += HandleDataOnSkinColorUpdate;
        data.OnHeadTypeUpdate += HandleDataOnHeadTypeUpdate;
        data.OnHeightUpdate += HandleDataOnHeightUpdate;
        data.OnMusclesUpdate += HandleDataOnMusclesUpdate;

        data.OnStaffUpdate += HandleDataOnStaffUpdate;

        data.OnItemsUpdate += HandleDataOnItemsUpdate;
        data.OnConsumableUpdate += HandleDataOnConsumableUpdate;
        data.OnItemAddedUpdate += HandleDataOnItemAddedUpdate;
        data.OnItemRemovedUpdate += HandleDataOnItemRemovedUpdate;
        
        data.OnStatisticsUpdate += HandleDataOnStatisticsUpdate;

        data.OnEffectUpdate += HandleDataOnEffectUpdate;
        data.OnIceSprayEffectUpdate += HandleDataOnIceSprayEffectUpdate;

        data.OnContractUpdateHighPriority += HandleDataOnContractUpdate;
        data.OnStartedAgentNegotiation += HandleOnStartedAgentNegotiation;
        data.OnStoppedAgentNegotiation += HandleOnStoppedAgentNegotiation;
    }

    private void HandleOnStartedAgentNegotiation( TeamId teamId, PlayerData.StartAgentNegotiationResult result )
    {
        if( OnStartedAgentNegotiation != null ){
            OnStartedAgentNegotiation( teamId, result );
        }
    }

    private void HandleOnStoppedAgentNegotiation( TeamId teamId )
    {
        if( OnStoppedAgentNegotiation != null ){
            OnStoppedAgentNegotiation( teamId );
        }
    }

    /// <summary>
    /// Taking the staff level as a parameter lets a caller evaluate any level, not only the current
    /// one; the properties above pass the current level. Each of these helpers yields the level
    /// itself on a base of zero, so level 4 gives 4.
    /// </summary>
    private int GetPersonalCoachMaxGainableLevelsBonus(int coachLevel)
    {
        return (coachLevel * 1);
    }
    public int GetPersonalCoachMaxGainableLevels(int coachLevel)
    {
        int maxLevels =
            0
            + GetPersonalCoachMaxGainableLevelsBonus(coachLevel);
        return maxLevels;
    }

    private int GetPersonalTrainerMaxGainableLevelsBonus(int trainerLevel)
    {
        return trainerLevel * 1;
    }

    public int GetPersonalTrainerMaxGainableLevels(int trainerLevel)
    {
        int maxLevels =
            0
            + GetPersonalTrainerMaxGainableLevelsBonus(trainerLevel);
        return maxLevels;
    }

    private int GetMentorMaxGainableLevelsBonus(int mentorLevel)
    {
        return mentorLevel * 1;
    }

    public int GetMentorMaxGainableLevels(int coachLevel)
    {
        int maxLevels =
            0
            + GetPersonalCoachMaxGainableLevelsBonus(coachLevel);
        return maxLevels;
    }

    /// <summary>
    /// Opens a batch in which every contract change relayed from PlayerData is held instead of
    /// sent. With the typed overload only changes of that type are held, and others pass straight
    /// through. Only the last held change survives, and EndContractsUpdateMacroSequence must be
    /// called to send it and restore normal delivery.
    /// </summary>
    public void StartContractsUpdateMacroSequence()
    {
        delaySignedContractEvent = true;
        delaySignedContractEventOfType = null;
    }

    public void StartContractsUpdateMacroSequence(PlayerData.ContractChangeType type)
    {
        delaySignedContractEvent = true;
        delaySignedContractEventOfType = type;
    }

    /// <summary>
    /// delayedEventContract is cleared after it is sent, so a later batch that captures nothing
    /// sends nothing.
    /// </summary>
    public void EndContractsUpdateMacroSequence()
    {
        // Calling this without a preceding Start does nothing, because the flag is off.
        if (delaySignedContractEvent)
        {
            delaySignedContractEvent = false;

            if (delayedEventContract != null)
            {
                if (OnContractUpdate != null)
                {
                    OnContractUpdate(delayedEventContractChangeType, delayedEventContract);
                }
                delayedEventContract = null;
            }
        }
    }

    private void HandleOnTrainedSkill( PlayerData.PlayerFootballSkill skill, int trainingLevel )
    {
        if( OnTrainedSkill != null ){
            OnTrainedSkill( skill, trainingLevel );
        }
    }

    /// <summary>
    /// Batch state for the contracts macro sequence: the flag, an optional type filter (null holds
    /// every type), and a single slot for the last held contract with its change type, which each
    /// held change overwrites.
    /// </summary>
    private bool delaySignedContractEvent;
    private PlayerData.ContractChangeType? delaySignedContractEventOfType;
    private PlayerContract delayedEventContract;
    private PlayerData.ContractChangeType delayedEventContractChangeType = PlayerData.ContractChangeType.Signed;

    /// <summary>
    /// The int id is resolved by comparing it with each contract id's string hash code, through
    /// GetContractById(int).
    /// </summary>
    private void HandleDataOnContractUpdate(PlayerData.ContractChangeType change, int contractId)
    {
        PlayerContract contract = GetContractById(contractId);

        // On Signed or NewAutoSigned, the team's player asset is marked dirty and the team set is
        // rebuilt before any event fires, so listeners already see the new Club and Teams.
        if (change == PlayerData.ContractChangeType.Signed || change == PlayerData.ContractChangeType.NewAutoSigned)
        {
            DataScopeTracker.Instance.SetPlayersAssetDirtyForTeam(contract.Contractor);

            UpdateTeams();
        }

        // The change is held when a batch is open and either no type filter was given or the
        // filter equals this change. OnUpdate(Contracts) below still fires immediately, even for a
        // held change.
        if (delaySignedContractEvent && (!delaySignedContractEventOfType.HasValue || delaySignedContractEventOfType == change))
        {
            delayedEventContract = contract;
            delayedEventContractChangeType = change;
        }
        else
        {
            if (OnContractUpdate != null)
            {
                OnContractUpdate(change, contract);
            }
        }

        if (OnUpdate != null)
        {
            OnUpdate(PlayerChangeType.Contracts);
        }
    }

    /// <summary>
    /// Guarded by observingData, so a repeated call, or a call for a player that never subscribed,
    /// removes nothing.
    /// </summary>
    private void UnsubscribePlayerDataEvents()
    {
        if(observingData)
        {
            data.OnUpdate -= HandleDataOnUpdate;
            data.OnStatUpdate -= HandleDataOnStatUpdate;
            data.OnXpUpdate -= HandleDataOnXpUpdate;
            data.OnLevelChange -= HandleDataOnLevelChange;
            data.OnAgeUpdate -= HandleDataOnAgeUpdate;
            data.OnMoneyUpdate -= HandleDataOnMoneyUpdate;
            data.OnGoldUpdate -= HandleDataOnGoldUpdate;
            data.OnHappinessUpdate -= HandleDataOnHappinessUpdate;
            data.OnSponsorsRelationUpdate -= HandleDataOnSponsorsRelationUpdate;
            data.OnEnergyUpdate -= HandleDataOnEnergyUpdate;
            data.OnCreditsUpdate -= HandleDataOnCreditsUpdate;
            data.OnInjuryLevelUpdate -= HandleDataOnInjuryLevelUpdate;
            data.OnHasHealthToPlayChange -= HandleDataOnHasHealthToPlayChange;

            data.OnFootballSkillUpdate -= HandleDataOnFootballSkillUpdate;

            data.OnTrainedSkill -= HandleOnTrainedSkill;

            data.OnPowerUpdate -= HandleDataOnPowerUpdate;
            data.OnControlUpdate -= HandleDataOnControlUpdate;
            data.OnTechniqueUpdate -= HandleDataOnTechniqueUpdate;
            data.OnEnduranceUpdate -= HandleDataOnEnduranceUpdate;
            data.OnVisionUpdate -= HandleDataOnVisionUpdate;

            data.OnNameUpdate -= HandleDataOnNameUpdate;
            data.OnSurnameUpdate -= HandleDataOnSurnameUpdate;
            data.OnShirtNumUpdate -= HandleDataOnShirtNumUpdate;
            data.OnRoleUpdate -= HandleDataOnRoleUpdate;

            data.OnLookUpdate -= HandleDataOnLookUpdate;
            data.OnEyesColorUpdate -= HandleDataOnEyesColorUpdate;
            data.OnHairColorUpdate -= HandleDataOnHairsColorUpdate;
            data.OnSkinColorUpdate -= HandleDataOnSkinColorUpdate;
            data.OnHeadTypeUpdate -= HandleDataOnHeadTypeUpdate;
            data.OnHeightUpdate -= HandleDataOnHeightUpdate;
            data.OnMusclesUpdate -= HandleDataOnMusclesUpdate;
            
            data.OnStaffUpdate -= HandleDataOnStaffUpdate;
            
            data.OnItemsUpdate -= HandleDataOnItemsUpdate;
            data.OnConsumableUpdate -= HandleDataOnConsumableUpdate;
            data.OnItemAddedUpdate -= HandleDataOnItemAddedUpdate;
            data.OnItemRemovedUpdate -= HandleDataOnItemRemovedUpdate;
            
            data.OnStatisticsUpdate -= HandleDataOnStatisticsUpdate;

            data.OnEffectUpdate -= HandleDataOnEffectUpdate;
            data.OnIceSprayEffectUpdate -= HandleDataOnIceSprayEffectUpdate;

            data.OnContractUpdateHighPriority -= HandleDataOnContractUpdate;
            data.OnStartedAgentNegotiation -= HandleOnStartedAgentNegotiation;
            data.OnStoppedAgentNegotiation -= HandleOnStoppedAgentNegotiation;
        }
    }

    private void HandleDataOnUpdate(PlayerData.PlayerDataChangeType dataChangeType)
    {
        // Conversion by numeric value; see the note on PlayerChangeType.
        PlayerChangeType playerChangeType = (PlayerChangeType)dataChangeType;
        if(OnUpdate != null){
            OnUpdate(playerChangeType);
        }
    }

    private void HandleDataOnStatUpdate(PlayerData.PlayerStat stat)
    {
        if(OnStatUpdate != null){
            OnStatUpdate(stat);
        }
    }

    /// <summary>
    /// Replaces the level-up record of the last ended match with a fresh one on every XP change, so
    /// level data written later by HandleDataOnLevelChange lands in a clean record.
    /// </summary>
    private void HandleDataOnXpUpdate()
    {
        lastEndedMatchConsequences.newLevelConsequences = new NewLevelConsequences();
        
        if(OnXpUpdate != null)
        {
            OnXpUpdate();
        }
    }

    /// <summary>
    /// Relays the level change, then announces locked items whose UnlockLevel lies in (oldLevel,
    /// newLevel]; going from 4 to 6 includes items at 5 and 6 but not at 4. The list, even if
    /// empty, and both levels are stored in the level-up record before ApplyNewLevelsData adds the
    /// gold and skill gains.
    /// </summary>
    private void HandleDataOnLevelChange( int oldLevel, int newLevel )
    {
        if(OnLevelChange != null)
        {
            OnLevelChange(oldLevel,newLevel);
        }
        
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();
        
        List<PlayerItemData> newUnlockedItems = new List<PlayerItemData>();
        List<PlayerItemData> lockedItems= dataManager.GetLockedPlayerItems();
        for (int i = 0; i < lockedItems.Count; i++)
        {
            if (oldLevel < lockedItems[i].UnlockLevel && newLevel >= lockedItems[i].UnlockLevel)
            {
                newUnlockedItems.Add(lockedItems[i]);
            }
        }
        if (newUnlockedItems.Count > 0)
        {
            if(OnNewPurchaseableItems != null)
            {
                OnNewPurchaseableItems(newUnlockedItems, NewPurchaseableItemReason.LevelUp);
            }
        }

        lastEndedMatchConsequences.newLevelConsequences.newPurchaseableItems = newUnlockedItems;
        
        lastEndedMatchConsequences.newLevelConsequences.oldLevel = oldLevel;
        lastEndedMatchConsequences.newLevelConsequences.newLevel = newLevel;

        ApplyNewLevelsData( oldLevel, newLevel - oldLevel );
    }

    /// <summary>
    /// Resolves each owned item id through the data manager into a new list, in the order
    /// PlayerData returns the ids.
    /// </summary>
    public List<PlayerItemData> GetOwnedItems()
    {
        List<PlayerItemData> playerItems = new List<PlayerItemData>();
        
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();
        
        List<int> ownedItemIds = new List<int>();
        data.GetItemsIds(ref ownedItemIds);
        for (int i = 0; i < ownedItemIds.Count; i++) {
            PlayerItemData itemData = dataManager.GetPlayerItemById(ownedItemIds[i]);
            playerItems.Add(itemData);
        }
        
        return playerItems;
    }

    public List<PlayerItemData> GetOwnedItems(ItemType type)
    {
        List<PlayerItemData> playerItems = new List<PlayerItemData>();

        ManagementDataManager dataManager = ManagementDataManager.GetInstance();

        List<int> ownedItemIds = new List<int>();
        data.GetItemsIds( ref ownedItemIds );
        for (int i = 0; i < ownedItemIds.Count; i++)
        {
            PlayerItemData itemData = dataManager.GetPlayerItemById( ownedItemIds[i] );
            if ( itemData.Type == type )
            {
                playerItems.Add( itemData );
            }
        }

        return playerItems;
    }

    /// <summary>
    /// Uses a strict greater-than from a start of 0. The first item of the top level wins ties, and
    /// null is returned when no owned item of that type has a level above 0.
    /// </summary>
    public PlayerItemData GetHighestLevelOwnedItem(ItemType type)
    {
        PlayerItemData highestLevelItem = null;
        int highestLevel = 0;

        List<PlayerItemData> items = GetOwnedItems(type);
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i].Level > highestLevel)
            {
                highestLevel = items[i].Level;
                highestLevelItem = items[i];
            }
        }

        return highestLevelItem;
    }

    /// <summary>
    /// Grants 2 gold per level gained and one skill point per level, cycling Power, Control,
    /// Technique, Endurance, Vision by level number modulo 5. Example: from level 3 with 2 levels
    /// gained, i = 3 raises Endurance, i = 4 raises Vision, and gold rises by 4. A zero or negative
    /// gain runs no loop iteration, but the gold modifier is still applied with that value.
    /// </summary>
    private void ApplyNewLevelsData( int startLevel, int numLevelsGained )
    {
        int goldModifier = numLevelsGained * 2;
        data.ApplyGoldModifier( goldModifier );
        lastEndedMatchConsequences.newLevelConsequences.goldModifier = goldModifier;
        lastEndedMatchConsequences.newLevelConsequences.skillsModified = new Dictionary<PlayerData.PlayerFootballSkill, int>();

        PlayerData.PlayerFootballSkill[] skills = new PlayerData.PlayerFootballSkill[]{ 
            PlayerData.PlayerFootballSkill.Power, 
            PlayerData.PlayerFootballSkill.Control, 
            PlayerData.PlayerFootballSkill.Technique, 
            PlayerData.PlayerFootballSkill.Endurance, 
            PlayerData.PlayerFootballSkill.Vision
        };
        
        FootballSkillsData skillsDataBeforeGain = data.FootballSkills;
        FootballSkillsData skillsData = data.FootballSkills;
        for(int i=startLevel; i<startLevel+numLevelsGained; i++){
            int skillIndex = i % skills.Length;  
            PlayerData.PlayerFootballSkill skill = skills[skillIndex];
            
            switch (skill) {
            case PlayerData.PlayerFootballSkill.Control:
                skillsData.control ++;
                break;
            case PlayerData.PlayerFootballSkill.Endurance:
                skillsData.endurance ++;
                break;
            case PlayerData.PlayerFootballSkill.Power:
                skillsData.power ++;
                break;
            case PlayerData.PlayerFootballSkill.Technique:
                skillsData.technique ++;
                break;
            case PlayerData.PlayerFootballSkill.Vision:
                skillsData.vision ++;
                break;
            }
        }
        // Gains are measured as the value read back from data after ApplyData minus the value
        // taken before the loop. Only skills that ended higher go into skillsModified, one entry
        // per skill.
        data.ApplyData(skillsData);
        
        if( data.FootballSkills.control > skillsDataBeforeGain.control ){
            lastEndedMatchConsequences.newLevelConsequences.skillsModified.Add(
                PlayerData.PlayerFootballSkill.Control,
                data.FootballSkills.control - skillsDataBeforeGain.control
            );
        }
        if( data.FootballSkills.endurance > skillsDataBeforeGain.endurance ){
            lastEndedMatchConsequences.newLevelConsequences.skillsModified.Add(
                PlayerData.PlayerFootballSkill.Endurance,
                data.FootballSkills.endurance - skillsDataBeforeGain.endurance
            );
        }
        if( data.FootballSkills.power > skillsDataBeforeGain.power ){
            lastEndedMatchConsequences.newLevelConsequences.skillsModified.Add(
                PlayerData.PlayerFootballSkill.Power,
                data.FootballSkills.power - skillsDataBeforeGain.power
            );
        }
        if( data.FootballSkills.technique > skillsDataBeforeGain.technique ){
            lastEndedMatchConsequences.newLevelConsequences.skillsModified.Add(
                PlayerData.PlayerFootballSkill.Technique,
                data.FootballSkills.technique - skillsDataBeforeGain.technique
            );
        }
        if( data.FootballSkills.vision > skillsDataBeforeGain.vision ){
            lastEndedMatchConsequences.newLevelConsequences.skillsModified.Add(
                PlayerData.PlayerFootballSkill.Vision,
                data.FootballSkills.vision - skillsDataBeforeGain.vision
            );
        }
    }

    /// <summary>
    /// Stores the skills returned in place of the local ones while IsPlayingOnlineMatch is true;
    /// they stay until the next call replaces them.
    /// </summary>
    public void SetOnlineSkills( FootballSkillsData skills ){
        onlineSkills = skills;
    }

    private void HandleDataOnAgeUpdate()
    {
        if(OnAgeUpdate != null){
            OnAgeUpdate();
        }
    }

    private void HandleDataOnMoneyUpdate()
    {
        if(OnMoneyUpdate != null){
            OnMoneyUpdate();
        }
    }

    private void HandleDataOnGoldUpdate()
    {
        if(OnGoldUpdate != null){
            OnGoldUpdate();
        }
    }

    private void HandleDataOnHappinessUpdate()
    {
        if(OnHappinessUpdate != null){
            OnHappinessUpdate();
        }
    }

    private void HandleDataOnSponsorsRelationUpdate()
    {
        if(OnSponsorsRelationUpdate != null){
            OnSponsorsRelationUpdate();
        }
    }

    private void HandleDataOnEnergyUpdate()
    {
        if(OnEnergyUpdate != null){
            OnEnergyUpdate();
        }
    }

    private void HandleDataOnCreditsUpdate()
    {
        if(OnCreditsUpdate != null){
            OnCreditsUpdate();
        }
    }

    private void HandleDataOnInjuryLevelUpdate()
    {
        if(OnInjuryLevelUpdate != null){
            OnInjuryLevelUpdate();
        }
    }

    private void HandleDataOnHasHealthToPlayChange( bool hasHealthToPlay, PlayerData.ReasonHasHealthToPlayChanged reasonChanged )
    {
        if(OnHasHealthToPlayChange != null){
            OnHasHealthToPlayChange( hasHealthToPlay, reasonChanged );
        }
    }

    private void HandleDataOnFootballSkillUpdate(PlayerData.PlayerFootballSkill footballSkill)
    {
        // Refreshes the equipped-skills cache before listeners run, so they read current values.
        UpdateFootballSkillsWithEquip();
        
        if(OnFootballSkillUpdate != null){
            OnFootballSkillUpdate(footballSkill);
        }
    }

    private void HandleDataOnPowerUpdate()
    {
        if(OnPowerUpdate != null){
            OnPowerUpdate();
        }
    }

    private void HandleDataOnControlUpdate()
    {
        if(OnControlUpdate != null){
            OnControlUpdate();
        }
    }

    private void HandleDataOnTechniqueUpdate()
    {
        if(OnTechniqueUpdate != null){
            OnTechniqueUpdate();
        }
    }

    private void HandleDataOnEnduranceUpdate()
    {
        if(OnEnduranceUpdate != null){
            OnEnduranceUpdate();
        }
    }

    private void HandleDataOnVisionUpdate()
    {
        if(OnVisionUpdate != null){
            OnVisionUpdate();
        }
    }

    private void HandleDataOnNameUpdate()
    {
        if(OnNameUpdate != null){
            OnNameUpdate();
        }
    }

    private void HandleDataOnSurnameUpdate()
    {
        if(OnSurnameUpdate != null){
            OnSurnameUpdate();
        }
    }

    private void HandleDataOnShirtNumUpdate()
    {
        if(OnShirtNumUpdate != null){
            OnShirtNumUpdate();
        }
    }

    private void HandleDataOnRoleUpdate()
    {
        if(OnRoleUpdate != null){
            OnRoleUpdate();
        }
    }

    private void HandleDataOnLookUpdate(PlayerData.PlayerLookElement lookElement)
    {
        if(OnLookUpdate != null){
            OnLookUpdate(lookElement);
        }
    }

    private void HandleDataOnEyesColorUpdate()
    {
        if(OnEyesColorUpdate != null){
            OnEyesColorUpdate();
        }
    }

    private void HandleDataOnHairsColorUpdate()
    {
        if(OnHairColorUpdate != null){
            OnHairColorUpdate();
        }
    }

    private void HandleDataOnSkinColorUpdate()
    {
        if(OnSkinColorUpdate != null){
            OnSkinColorUpdate();
        }
    }

    private void HandleDataOnHeadTypeUpdate()
    {
        if(OnHeadTypeUpdate != null){
            OnHeadTypeUpdate();
        }
    }

    private void HandleDataOnHeightUpdate()
    {
        if(OnHeightUpdate != null){
            OnHeightUpdate();
        }
    }

    private void HandleDataOnMusclesUpdate()
    {
        if(OnMusclesUpdate != null){
            OnMusclesUpdate();
        }
    }

    private void HandleDataOnStaffUpdate( PlayerData.PlayerStaffElement staffElement )
    {
        if(OnStaffUpdate != null){
            OnStaffUpdate(staffElement);
        }
    }

    private void HandleDataOnItemsUpdate( PlayerData.ItemsUpdateType type, int itemId )
    {
        // Recomputes item style and energy regeneration before relaying, for every items update
        // type.
        UpdateItemsEnergyRegenerationAndStyle();

        if(OnItemsUpdate != null){
            OnItemsUpdate(type, itemId);
        }
    }

    private void HandleDataOnConsumableUpdate( PlayerData.ConsumableUpdateType updateType, int consumableId )
    {
        // Only equip, unequip and replace-equipped changes alter the equipped set, so only they
        // refresh the equipped skills; other consumable updates are just relayed.
        if (updateType == PlayerData.ConsumableUpdateType.ReplacedEquipped
            || updateType == PlayerData.ConsumableUpdateType.Equipped
            || updateType == PlayerData.ConsumableUpdateType.Unequipped){
            UpdateFootballSkillsWithEquip();
        }

        if(OnConsumableUpdate != null){
            OnConsumableUpdate(updateType, consumableId);
        }
    }

    private void HandleDataOnItemAddedUpdate( int itemId )
    {
        if(OnItemAddedUpdate != null){
            OnItemAddedUpdate(itemId);
        }
    }

    private void HandleDataOnItemRemovedUpdate( int itemId )
    {
        if(OnItemRemovedUpdate != null){
            OnItemRemovedUpdate(itemId);
        }
    }

    private void HandleDataOnStatisticsUpdate()
    {
        if(OnStatisticsUpdate != null){
            OnStatisticsUpdate();
        }
    }

    private void HandleDataOnEffectUpdate( PlayerData.PlayerEffect effect )
    {
        if(OnEffectUpdate != null){
            OnEffectUpdate(effect);
        }
    }

    private void HandleDataOnIceSprayEffectUpdate()
    {
        if(OnIceSprayEffectUpdate != null){
            OnIceSprayEffectUpdate();
        }
    }

    public enum ObserveTurn
    {
        On = 1,
        Off = 2
    }

    /// <summary>
    /// Repeated calls are harmless: turning on when already observing, or off when not, does
    /// nothing, which keeps handlers from being attached twice.
    /// </summary>
    public void ObserveData( ObserveTurn turn )
    {
        if(!observingData && turn == ObserveTurn.On)
        {
            observingData = true;
            SubscribePlayerDataEvents();
        }
        else if(observingData && turn == ObserveTurn.Off)
        {
            UnsubscribePlayerDataEvents();
            observingData = false;
        }
    }

    /// <summary>
    /// Starts from the base skills and adds each equipped consumable's SkillsMods to the five
    /// skills. Example: base power 10 with two equipped consumables of power +2 and +3 gives 15.
    /// CPU players keep the base values.
    /// </summary>
    private void UpdateFootballSkillsWithEquip()
    {
        FootballSkillsData skillsWithEquip = data.FootballSkills;

        if (data.Type != PlayerType.CPU)
        {
            List<ConsumableData> equippedConsumables = EquippedConsumables;
            for (int i = 0; i < equippedConsumables.Count; i++)
            {
                ConsumableData consumableData = equippedConsumables[i];
                skillsWithEquip.control += consumableData.SkillsMods.control;
                skillsWithEquip.endurance += consumableData.SkillsMods.endurance;
                skillsWithEquip.power += consumableData.SkillsMods.power;
                skillsWithEquip.technique += consumableData.SkillsMods.technique;
                skillsWithEquip.vision += consumableData.SkillsMods.vision;
            }
        }

        footballSkillsWithEquip = skillsWithEquip;
    }

    /// <summary>
    /// Resets both totals to zero, then sums EnergyRestore and Style over every owned item; with no
    /// items both stay 0.
    /// </summary>
    private void UpdateItemsEnergyRegenerationAndStyle()
    {
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();

        itemsEnergyRegeneration = 0;
        itemsStyle = 0;

        List<int> itemsIds = new List<int>();
        data.GetItemsIds(ref itemsIds);
        for (int i = 0; i < itemsIds.Count; i++)
        {
            int itemId = itemsIds[i];

            PlayerItemData playerItemData = dataManager.GetPlayerItemById(itemId);
            itemsEnergyRegeneration += playerItemData.EnergyRestore;
            itemsStyle += playerItemData.Style;
        }
    }

    /// <summary>
    /// Matches signed contracts only, comparing team hash codes; the first match is returned, or
    /// null if there is none.
    /// </summary>
    public PlayerContract GetTeamContract(Team team)
    {
        for (int i = 0; i < contracts.Count; i++)
        {
            PlayerContract contract = contracts[i];
            if (contract.Data.phase == ContractPhase.Signed && contract.Contractor.Data.HashCode == team.Data.HashCode)
            {
                return contract;
            }
        }

        return null;
    }

    /// <summary>
    /// Collects the contracts whose phase equals any of the given phases; with no phases passed the
    /// list is empty.
    /// </summary>
    public List<PlayerContract> GetContractsByTypeAndPhase(ContractorType type, params ContractPhase[] phases)
    {
        List<PlayerContract> list = new List<PlayerContract>();
        for (int contractIndex = 0; contractIndex < contracts.Count; contractIndex++)
        {
            PlayerContract contract = contracts[contractIndex];
            if (Array.Exists(phases, delegate(ContractPhase phase)
                {
                    return phase == contract.Data.phase;
                }))
            {
                list.Add(contract);
            }
        }
        return list;
    }

    /// <summary>
    /// The string overload compares contract ids directly; the int overload below compares against
    /// each id's string hash code.
    /// </summary>
    public PlayerContract GetContractById(string id)
    {
        for (int i = 0; i < contracts.Count; i++)
        {
            PlayerContract contr = contracts[i];
            if (contr.id == id)
            {
                return contr;
            }
        }
        return null;
    }
    
    public PlayerContract GetContractById(int id)
    {
        for (int i = 0; i < contracts.Count; i++)
        {
            PlayerContract contr = contracts[i];
            if ( contr.id.GetHashCode() == id)
            {
                return contr;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first contract with that contractor in any phase, including negotiating and
    /// failed ones.
    /// </summary>
    public PlayerContract GetContractByContractorID(TeamId contractorId)
    {
        for( int i = 0; i < contracts.Count; i++ )
        {
            PlayerContract contract = contracts[i];
            if( contract.Data.contractorId == contractorId ){
                return contract;
            }
        }
        return null;
    }

    /// <summary>
    /// Attached and removed only through UpdateTeams, which pairs each removal with the earlier
    /// subscription on the same Team objects.
    /// </summary>
    private void SubscribeTeamEvents( Team team )
    {
        team.OnCompletedCompetition += HandleOnCompletedCompetition;
        team.OnWonCompetition += HandleOnWonCompetition;
    }

    private void UnsubscribeTeamEvents( Team team )
    {
        team.OnCompletedCompetition -= HandleOnCompletedCompetition;
        team.OnWonCompetition -= HandleOnWonCompetition;
    }

    private void SubscribeTeamsEvents()
    {
        for( int i = 0; i < teams.Count; i++ )
        {
            SubscribeTeamEvents( teams[i] );
        }
    }

    private void UnsubscribeTeamsEvents()
    {
        for( int i = 0; i < teams.Count; i++ )
        {
            UnsubscribeTeamEvents( teams[i] );
        }
    }

    /// <summary>
    /// Records, under the competition's hash, the team's final ranking and the instance year before
    /// relaying, so listeners already find the statistic stored.
    /// </summary>
    private void HandleOnCompletedCompetition( TeamId teamId, int compInstId )
    {
        CompetitionInstanceData compInst = ManagementDataManager.GetInstance().GetCompetitionInstanceById( compInstId );
        PlayerCompetitionStatistics compStat;
        compStat = new PlayerCompetitionStatistics();
        compStat.competitionId = compInst.Competition.HashCode;
        compStat.teamId = teamId;
        compStat.ranking = compInst.GetTeamRank(teamId);
        compStat.year = compInst.Year;
        data.AddCompetitionStatistics( compStat );
        
        if(OnCompletedCompetition != null){
            OnCompletedCompetition( teamId, compInstId );
        }
    }

    private void HandleOnWonCompetition( TeamId teamId, int compInstId )
    {
        if(OnWonCompetition != null){
            OnWonCompetition( teamId, compInstId );
        }
    }

    /// <summary>
    /// Rebuilds the team set from signed contracts that have a contractor. Subtract of the new list
    /// by the old gives the teams to RegisterPlayer with; the reverse gives the teams to
    /// UnregisterPlayer from.
    /// </summary>
    private void UpdateTeams()
    {
        List<Team> newPlayerTeams = new List<Team>();
        for (int i = 0; i < contracts.Count; i++)
        {
            PlayerContract contr = contracts[i];
            if (contr.Data.phase == ContractPhase.Signed && contr.Contractor != null)
            {
                Team teamInContract = contr.Contractor;
                // Teams whose data is not yet loaded get a one-shot OnLoadedData handler that only
                // removes itself.
                if( !teamInContract.DataHaveBeenLoaded ){
                    teamInContract.OnLoadedData += HandleOnLoadedTeamData;
                }
                newPlayerTeams.Add(contr.Contractor);
            }
        }

        List<Team> joinedTeams = newPlayerTeams.Subtract(teams);
        for (int i = 0; i < joinedTeams.Count; i++)
        {
            Team joinedTeam = joinedTeams[i];
            joinedTeam.RegisterPlayer(this);
        }

        List<Team> exitedTeams = teams.Subtract(newPlayerTeams);
        for (int i = 0; i < exitedTeams.Count; i++)
        {
            Team exitedTeam = exitedTeams[i];
            exitedTeam.UnregisterPlayer(this);
        }

        // For non-CPU players, competition handlers come off the old Team objects before the field
        // is replaced and go onto the new ones after. A team kept across the update is therefore
        // subscribed once, not twice.
        if( data.Type != PlayerType.CPU ){
            UnsubscribeTeamsEvents();
        }
        teams = newPlayerTeams;
        if( data.Type != PlayerType.CPU ){
            SubscribeTeamsEvents();
        }
    }

    private void HandleOnLoadedTeamData( Team team )
    {
        team.OnLoadedData -= HandleOnLoadedTeamData;
    }

    /// <summary>
    /// Persists the contract into PlayerData first, then wraps it and adds it to the list. A signed
    /// contract resolves its team (loading the teams asset if needed), rebuilds the team set and,
    /// except for the tutorial team, adds a zeroed statistics row for the current calendar year.
    /// Negotiation raises NewInNegotiation, Signed raises NewAutoSigned, and other phases raise no
    /// contract event; OnUpdate(Contracts) fires in every case, and these events are sent directly,
    /// outside any macro sequence.
    /// </summary>
    public PlayerContract AddContract(FootballManagement.PlayerContractData.PlayerContractDataInfo contractData)
    {
        data.AddTeamContract(contractData);

        PlayerContract contractor = new PlayerContract(contractData, this);
        contracts.Add(contractor);
        
        contractor.InitReferences(this);

        if (contractData.phase == ContractPhase.Signed)
        {
            Team newTeam = ManagementDataManager.GetInstance().GetTeamById(contractData.contractorId, TeamNotFoundReaction.LoadTeamsAsset);
            DataScopeTracker.Instance.SetPlayersAssetDirtyForTeam(newTeam);

            UpdateTeams();

            if (newTeam.Data.Type != TeamType.Tutorial)
            {
                ManagementDataManager dataManager = ManagementDataManager.GetInstance();
                PlayerInTeamYearStatistics yearStatsData;
                yearStatsData = new PlayerInTeamYearStatistics();
                yearStatsData.year = dataManager.selectedGame.CurrentCalendarTime.year;
                yearStatsData.teamId = newTeam.Data.CompleteId;
                yearStatsData.caps = 0;
                yearStatsData.goals = 0;
                yearStatsData.assists = 0;
                yearStatsData.manOfTheMatch = 0;
                Data.ApplyData(yearStatsData);
            }
        }

        if(OnContractUpdate != null)
        {
            if (contractor.Data.phase == ContractPhase.Negotiation)
            {
                OnContractUpdate(PlayerData.ContractChangeType.NewInNegotiation, contractor);
            }
            else if (contractor.Data.phase == ContractPhase.Signed)
            {
                OnContractUpdate(PlayerData.ContractChangeType.NewAutoSigned, contractor);
            }
        }
        if (OnUpdate != null)
        {
            OnUpdate(PlayerChangeType.Contracts);
        }
        
        return contractor;
    }

    /// <summary>
    /// The contract leaves the list before UpdateTeams runs, so its team drops out of the team set.
    /// A removed signed contract reports CancelledByContractor for a national team and
    /// ExpiredDueToOtherSigned otherwise, a failed one reports Rejected, and a negotiating one
    /// raises no contract event. PlayerData's delayed contract event is then flushed, followed by
    /// OnUpdate(Contracts).
    /// </summary>
    public void RemoveContract(PlayerContract contract)
    {
        contracts.Remove(contract);

        FootballManagement.PlayerContractData.PlayerContractDataInfo contractData = contract.Data;

        data.RemoveTeamContract(contract.id);

        ContractPhase phase = contractData.phase;
        if (phase == ContractPhase.Signed)
        {
            DataScopeTracker.Instance.SetPlayersAssetDirtyForTeam(contract.Contractor);

            UpdateTeams();
        }

        if (OnContractUpdate != null)
        {
            if (phase == ContractPhase.Signed)
            {
                if (contract.Contractor.Data.MacroType == TeamMacroType.National)
                {
                    OnContractUpdate(PlayerData.ContractChangeType.CancelledByContractor, contract);
                }
                else
                {
                    // this happens when signing with other
                    OnContractUpdate(PlayerData.ContractChangeType.ExpiredDueToOtherSigned, contract);
                }
            }
            else if (phase == ContractPhase.Failed)
            {
                OnContractUpdate(PlayerData.ContractChangeType.Rejected, contract);
            }
        }

        data.SendDelayedContractEvent();

        if (OnUpdate != null)
        {
            OnUpdate(PlayerChangeType.Contracts);
        }
    }

    /// <summary>
    /// Must run after construction. Calling it again discards the current contract wrappers and
    /// builds new ones from data.TeamsContracts. The country is set only when the data is
    /// initialized. Non-CPU players also load the contractors' teams and listen for item unlocks,
    /// and finally the skill and item caches and the team set are refreshed.
    /// </summary>
    public void InitReferences()
    {
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();

        if (data.IsInitialized)
        {
            Country dataCountry = dataManager.GetCountryById( data.CountryId );
            country = dataCountry;
        }

        contracts.Clear();
        List<FootballManagement.PlayerContractData.PlayerContractDataInfo> signedContracts = data.TeamsContracts;
        for (int i = 0; i < signedContracts.Count; i++)
        {
            FootballManagement.PlayerContractData.PlayerContractDataInfo teamContract = signedContracts[i];
            
            PlayerContract newAdded = new PlayerContract( teamContract, this );
            newAdded.InitReferences( this );
            contracts.Add( newAdded );

            if (data.Type != PlayerType.CPU)
            {
                DataScopeTracker.Instance.LoadTeamsForTeam(newAdded.Contractor);
            }
        }

        if (data.Type != PlayerType.CPU)
        {
            RegisterToItemsUpdates();
        }

        UpdateFootballSkillsWithEquip();
        UpdateItemsEnergyRegenerationAndStyle();
        UpdateTeams();
    }

    /// <summary>
    /// Fills the cache read by ScheduledMatches for non-CPU players; CPU players query live
    /// instead.
    /// </summary>
    public void UpdateScheduledMatches()
    {
        if (data.Type != PlayerType.CPU)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            scheduledMatches = dataManager.GetOpenPlayerMatches(this);
        }
    }

    /// <summary>
    /// Hooks every item the items saver holds, locked or not; the finalizer removes the same
    /// handlers.
    /// </summary>
    private void RegisterToItemsUpdates()
    {
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();
        
        List<PlayerItemData> items = dataManager.playerItemsSaver.GetItems();
        for (int i = 0; i < items.Count; i++)
        {
            PlayerItemData itemData = items[i];
            itemData.OnItemUnlocked += HandleItemOnItemUnlocked;
        }
    }

    private void UnregisterToItemsUpdates()
    {
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();
        
        List<PlayerItemData> items = dataManager.playerItemsSaver.GetItems();
        for (int i = 0; i < items.Count; i++)
        {
            PlayerItemData itemData = items[i];
            itemData.OnItemUnlocked -= HandleItemOnItemUnlocked;
        }
    }

    /// <summary>
    /// Announces the single unlocked item with reason Unlock.
    /// </summary>
    private void HandleItemOnItemUnlocked( int itemId )
    {
        if(OnNewPurchaseableItems != null){
            OnNewPurchaseableItems(new List<PlayerItemData>(){
                ManagementDataManager.GetInstance().GetPlayerItemById(itemId)
            }, NewPurchaseableItemReason.Unlock);
        }
    }

    /// <summary>
    /// Only Main players have their season statistics reset. The current AverageVote is kept in
    /// oldAverageVote before the counters, including numVotes and totVotes, are zeroed, and the
    /// copy is then written back with ApplyData.
    /// </summary>
    public void ClearSeasonStatistics()
    {
        if (data.Type == PlayerType.Main)
        {
            PlayerCategoryStatistics seasonStatistics = data.GetStatistics(GameModeCategory.Season);
            seasonStatistics.oldAverageVote = seasonStatistics.AverageVote;
            seasonStatistics.caps = 0;
            seasonStatistics.goals = 0;
            seasonStatistics.assists = 0;
            seasonStatistics.passes = 0;
            seasonStatistics.manOfTheMatch = 0;
            seasonStatistics.triples = 0;
            seasonStatistics.tackles = 0;
            seasonStatistics.numVotes = 0;
            seasonStatistics.totVotes = 0;
            seasonStatistics.passDistance = 0;
            seasonStatistics.goalDistance = 0;
            data.ApplyData(GameModeCategory.Season, seasonStatistics);
        }
    }

    public void AddNewClubsYearStatistics( int year )
    {
        data.AddNewClubsYearStatistics( year );
    }

    /// <summary>
    /// Collects every competition instance held by the data manager in which the player's club
    /// plays at least one match in any phase; the break adds each instance once.
    /// </summary>
    public List<CompetitionInstanceData> GetCurrentYearCompetitionInstances()
    {
        List<CompetitionInstanceData> competitionsInstancesInYear = new List<CompetitionInstanceData>();
        
        Team team = Club;

        ManagementDataManager dataManager = ManagementDataManager.GetInstance();
        Dictionary<int, CompetitionInstanceData> competitions = dataManager.GetCompetitionsInstances();
        foreach (KeyValuePair<int, CompetitionInstanceData> compEntry in competitions)
        {
            CompetitionInstanceData compInst = compEntry.Value;

            List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
            compInst.GetPhases(ref phases);
            for (int i = 0; i < phases.Count; i++)
            {
                CompetitionInstancePhaseData phaseInst = phases[i];

                if (TeamInCompetitionPhaseInstance(team, phaseInst))
                {
                    competitionsInstancesInYear.Add(compInst);

                    break;
                }
            }
        }

        return competitionsInstancesInYear;
    }

    /// <summary>
    /// Compares both team ids of every match in every group with the team's hash code, stopping at
    /// the first hit.
    /// </summary>
    private bool TeamInCompetitionPhaseInstance(Team team, CompetitionInstancePhaseData phaseInstance)
    {
        for (int groupIndex = 0; groupIndex < phaseInstance.groups.Count; groupIndex++)
        {
            CompetitionInstanceGroup groupInstance = phaseInstance.groups[groupIndex];
            for (int matchIndex = 0; matchIndex < groupInstance.matches.Count; matchIndex++)
            {
                MatchData matchData = groupInstance.matches[matchIndex];
                if (matchData.homeTeamId.teamId == team.Data.HashCode || matchData.awayTeamId.teamId == team.Data.HashCode)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// These three helpers pass a copy of Teams, the signed teams, to MatchesScheduler.
    /// </summary>
    public List<Match> GetTeamsMatchesInYear( int year )
    {
        return MatchesScheduler.GetTeamsMatchesInYear( year, Teams );
    }

    public List<Match> GetTeamsMatchesIncludingOldPhases( int year )
    {
        return MatchesScheduler.GetTeamsMatchesIncludingOldPhases( year, Teams );
    }

    public List<TeamCompetitionCap> GetTeamsCompetitionsCapsInYear( int year )
    {
        return MatchesScheduler.GetTeamsCompetitionsCapsInYear( year, Teams );
    }

    public void SetHeadBlendshape()
    {
    }

    /// <summary>
    /// For each consumable type that wears with time, consumes the equipped one by numWeeks weeks;
    /// other types are untouched.
    /// </summary>
    public void ApplyWeekWearToEquippedConsumables(int numWeeks)
       {
        foreach (ConsumableType consumableType in (ConsumableType[])Enum.GetValues(typeof(ConsumableType)))
        {
        if (ConsumablesUtils.ConsumableTypeWearsWithTime(consumableType))
        {
        data.ConsumeEquippedConsumable(consumableType, numWeeks);
        }
        }
   }

    /// <summary>
    /// Adds the confederation id once, so repeated calls keep a single entry.
    /// </summary>
    public void IsSkippingWeekMatches(int confederationId)
    {
        if (!skippingWeekMatchesConfederationsIds.Contains(confederationId))
        {
            skippingWeekMatchesConfederationsIds.Add(confederationId);
        }
    }
        
    /// <summary>
    /// Empties the whole list of skipped confederations.
    /// </summary>
    public void ClearIsSkippingWeekMatches(int confederationId)
    {
        skippingWeekMatchesConfederationsIds.Clear();
    }

    public List<int> GetSkippingWeekMatchesConfederationsIds()
    {
        return new List<int>(skippingWeekMatchesConfederationsIds);
    }

    public void SendGeneratedPlayerContractsInNegotiationEvent()
    {
        if(OnContractsUpdate != null){
            OnContractsUpdate (ContractsUpdate.NewContractsInNegotiation);
        }
    }

    public void SendFailedAllNegotiatingContractsEvent()
    {
        if(OnContractsUpdate != null){
            OnContractsUpdate (ContractsUpdate.FailedAllNegotiatingContracts);
        }
    }

    /// <summary>
    /// Each competition and year pair is stored and announced once; a repeat call for the same pair
    /// does nothing.
    /// </summary>
    public void AddCompetitionOutOfPossibleScope(CompetitionData competition, int year)
    {
        CompetitionInstanceId outOfScopeCompId = new CompetitionInstanceId(competition.HashCode, year);
        if (!data.HasOutOfScopeCompInst(outOfScopeCompId))
        {
            data.AddOutOfScopeCompInst(outOfScopeCompId);

            SendCompetitionOutOfPossibleScopeEvent(competition, year);
        }
    }

    private void SendCompetitionOutOfPossibleScopeEvent(CompetitionData competition, int year)
    {
        if(OnCompetitionOutOfScope != null){
            OnCompetitionOutOfScope(competition, year);
        }
    }

    /// <summary>
    /// Looks up the club's league instance whose final phase falls in the current calendar year,
    /// falling back to the previous year when none exists and the year is above 1. It then scans
    /// every phase, group and match for open matches involving the club and keeps the one with the
    /// latest week. Phase, group and match numbers are stored 1-based, and null is returned when no
    /// instance or no open match is found.
    /// </summary>
    public Match GetLastLeagueMatch()
    {
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();
        
        CompetitionData league = Club.CurrentLeague;
        int clubId = Club.Data.HashCode;

        ManagementDataManager.GetInstance().GetCompetitionInstances( league.HashCode );
        
        CompetitionInstanceData leagueCompInst = ManagementDataManager.GetInstance().GetCompetitionInstanceByFinalPhaseYear( league.HashCode, dataManager.selectedGame.CurrentCalendarTime.year );
        if (leagueCompInst == null)
        {
            if (dataManager.selectedGame.CurrentCalendarTime.year > 1)
            {
                leagueCompInst = ManagementDataManager.GetInstance().GetCompetitionInstanceByFinalPhaseYear(league.HashCode, dataManager.selectedGame.CurrentCalendarTime.year - 1);
            }
        }
        if( leagueCompInst != null )
        {
            WeekOfYear lastMatchWeek = new WeekOfYear(0, 0);
            Match lastMatch = null;
            List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
            leagueCompInst.GetPhases( ref phases );
            for (int phaseIndex = 0; phaseIndex < phases.Count; phaseIndex++)
            {
                CompetitionInstancePhaseData phase = phases[phaseIndex];
                for (int groupIndex = 0; groupIndex < phase.groups.Count; groupIndex++)
                {
                    CompetitionInstanceGroup group = phase.groups[groupIndex];
                    for (int matchIndex = 0; matchIndex < group.matches.Count; matchIndex++)
                    {
                        MatchData match = group.matches[matchIndex];

                        if (match.open)
                        {
                            if (match.homeTeamId.teamId == clubId || match.awayTeamId.teamId == clubId)
                            {
                                if (match.calendarTime > lastMatchWeek)
                                {
                                    lastMatchWeek = match.calendarTime;

                                    lastMatch = new Match();
                                    lastMatch.competition = leagueCompInst;
                                    lastMatch.phaseNum = phaseIndex + 1;
                                    lastMatch.matchData = match;
                                    lastMatch.matchNum = matchIndex + 1;
                                    lastMatch.groupNum = groupIndex + 1;
                                }
                            }
                        }
                    }
                }
            }

            return lastMatch;
        }

        return null;
    }

    /// <summary>
    /// False unless a last match is set, the player has a club and the club has a current league
    /// instance; only then are the league instance's hash and the last match's competition hash
    /// compared.
    /// </summary>
    public bool IsLastMatchOfOwnTeamAMatchOfHisLeague()
    {
        if(LastMatchOfOwnTeam == null){
            return false;
        }
        
        if( Club == null )
        {
            return false;
        }
        
        if( Club.CurrentLeagueInstance == null )
        {
            return false;
        }
        
        return Club.CurrentLeagueInstance.HashCode == LastMatchOfOwnTeam.competition.HashCode;
    }

    /// <summary>
    /// First tries to gain the next sponsor level, which is added only if it exists and both Style
    /// and SponsorsAppeal meet its requirements. Without a gain and with a current top sponsor,
    /// sponsorsRelation rises by 1 while that sponsor's requirements are met and drops by 10
    /// otherwise, and the sponsor is lost when a roll in 0..100 reaches twice the relation.
    /// Example: with a relation of 40 the sponsor is kept unless the roll is 80 or more.
    /// </summary>
    public void UpdateSponsors()
    {
        SponsorData sponsorData = HighestLevelSponsor;
        int sponsorLevel;
        if( sponsorData != null ){
            sponsorLevel = sponsorData.Level;
        }else{
            sponsorLevel = 0;
        }
        SponsorData newSponsorData = ManagementDataManager.GetInstance().GetSponsorByLevel( sponsorLevel + 1 );
        
        bool sponsorGained = false;
        if( newSponsorData != null
            && Style >= newSponsorData.StyleRequirement
            && SponsorsAppeal >= newSponsorData.PrestigeRequirement )
        {
            // gain sponsor
            data.AddSponsor( newSponsorData.HashCode );
            sponsorGained = true;
        }

        if( sponsorGained == false
            && sponsorData != null)
        {
            // if not gaining sponsor and has sponsor, check if is in demand of losing sponsor
            PlayerStats stats = data.Stats;
            if(
                Style >= sponsorData.StyleRequirement
                && SponsorsAppeal >= sponsorData.PrestigeRequirement
            ){
                // meeting sponsor requirements
                stats.sponsorsRelation += 1;
            }else{
                // not meeting sponsor requirements
                stats.sponsorsRelation += -10;
            }
            data.ApplyData( stats );
            
            // The relation is read back after ApplyData, so the roll uses the updated value. A
            // relation of 0 or below always loses the sponsor, since every roll is at least 0.
            if( UnityEngine.Random.Range(0f, 100f) >= data.Stats.sponsorsRelation * 2 ){
                // lost sponsor
                data.RemoveSponsor( sponsorData.HashCode );
            }
        }
    }

    /// <summary>
    /// Picks the negotiating leagues matching the given country, division level and league type,
    /// and removes them from the negotiating list before offers are generated, so each league
    /// yields offers once. With no match an empty list is returned and nothing is generated.
    /// </summary>
    public List<PlayerContract> GenerateInterestedClubsByLeague(Country country, int divisionNumber, CompetitionType leagueType)
    {
        List<CompetitionData> competitions = new List<CompetitionData>();
        
        ManagementDataManager dataManager = ManagementDataManager.GetInstance();
        
        for( int i = 0; i < data.NegotiatingLeagues.Count; i++ )
        {
            int competitionHashCode = data.NegotiatingLeagues[i];
            CompetitionData competition = dataManager.GetCompetitionByIdLatestVersion( competitionHashCode );
            
            if( competition.CountryId == country.Data.HashCode
               && competition.Level == divisionNumber
                && competition.Type == leagueType
            ){
                competitions.Add( competition );
            }
        }

        for (int i = 0; i < competitions.Count; i++)
        {
            int competitionHashCode = competitions[i].HashCode;
            data.RemoveNegotiatingLeague(competitionHashCode);
        }

        List<PlayerContract> interestedLeaguesOffers;
        if (competitions.Count > 0)
        {
            interestedLeaguesOffers = PlayersContractsHandler.GenerateInterestedClubsContracts(this, competitions, 0);
        }
        else
        {
            interestedLeaguesOffers = new List<PlayerContract>();
        }
        
        return interestedLeaguesOffers;
    }

    public void CleanOutOfScopeCompetitionsIdsTillYear(int year)
    {
        if (data.Type != PlayerType.CPU)
        {
            data.CleanOutOfScopeCompetitionsIdsTillYear(year);
        }
    }

    /// <summary>
    /// A non-CPU win in the challenge knockout advances the challenge level. Reaching the
    /// challenge's level count marks the challenge successful, grants the reward and raises
    /// OnCompletedChallenge with the type read before SuccessChallenge. The win test reads
    /// lastEndedMatchConsequences, so it must be set for this match before the call.
    /// </summary>
    public void CompletedMatch( MatchSimulationType simulationType, Match match )
    {
        if( data.Type != PlayerType.CPU &&
            match.competition.Competition.HashCode == StaticConf.Management.CompetitionsIds.ChallengeKnockout &&
            lastEndedMatchConsequences.result == TeamMatchResult.Won )
        {
            data.CompletedChallengeLevel();
            
            if (data.CurrentChallengeLevel >= data.CurrentChallengeNumLevels)
            {
                Utils.ChallengeType tipeCompleted = data.CurrentChallenge;
                data.SuccessChallenge();

                // The handler list is copied before ChallengeReward runs, so subscribers added or
                // removed during the reward do not change who is notified.
                System.Action<Utils.ChallengeType> OnCompleted = OnCompletedChallenge;
                ChallengeGeneration.ChallengeReward();
                if (OnCompleted != null)
                {
                    OnCompleted(tipeCompleted);
                }
            }
        }

        // Temporary skill bonuses last until the end of the next completed match, whatever its
        // simulation type.
        ClearSkillSTempMods();

        if( data.Type == PlayerType.Main )
        {
            MatchPlayer.GetInstance().MainPlayerCompletedMatch( simulationType, match );
        }

        if(  simulationType == MatchSimulationType.Complete )
        {
            if (OnCompletedMatch != null)
            {
                OnCompletedMatch(simulationType, match);
            }
        }
    }

    /// <summary>
    /// A MATCH challenge also deletes its scheduled match before the challenge data is cleared.
    /// </summary>
    public void ClearChallenge()
    {
        if (data.CurrentChallenge == Utils.ChallengeType.MATCH)
        {
            MatchPlayer.GetInstance().DeleteChallengeMatch();
        }
        data.ClearChallenge();
    }

    /// <summary>
    /// Acts only when no challenge is active. It picks one of the two minigames uniformly, since
    /// Random.Range with int bounds excludes the upper bound, then rolls a level and a prize.
    /// Without a prize nothing starts and no event fires.
    /// </summary>
    public void GenerateNewChallenge()
    {
        if (data.CurrentChallenge == Utils.ChallengeType.UNDEFINED)
        {
            Utils.ChallengeType[] availableMinigames = new Utils.ChallengeType[]{
                Utils.ChallengeType.TENPINCHALLENGE,
                Utils.ChallengeType.BASKETCHALLENGE
            };
            Utils.ChallengeType type = availableMinigames[UnityEngine.Random.Range(0,availableMinigames.Length)];
            int level = Utils.ChallengeTraining.GetRolledLevel();
            ChallengePrize prize = Utils.ChallengeTraining.GetRandomPrize();
            if (prize == null)
            {
                return;
            }
            int prizeId = prize.ID.GetHashCode();
            Utils.ChallengeTraining.CalculatePrizeAmount(prize);

            data.StartNewChallenge(type, level, prizeId);

            if (OnNewChallengeAvailable != null)
            {
                OnNewChallengeAvailable();
            }
        }
    }

    /// <summary>
    /// Needs a club. The player is allowed unless ConvocationRuler rates them Unconvocable for a
    /// friendly with energy checked and coach relation ignored, so a reserve status still allows
    /// play.
    /// </summary>
    public bool MayPlayFriendlyMatch()
    {
        if (Club == null)
        {
            return false;
        }

        List<PlayerUnconvocabilityReason> unconvocabilities;
        List<PlayerReserveReason> convocabilities;
        PlayerConvocability convocability = ConvocationRuler.GetPlayerConvocability(
                                               this, Club,
                                               ConvocationCoachMode.DontCheckCoachRelation,
                                               ConvocationEnergyMode.CheckEnergy,
                                               StaticConf.Management.ConfederationIds.Friendly,
                                               out unconvocabilities, out convocabilities);
        if (convocability == PlayerConvocability.Unconvocable)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same rule as MayPlayFriendlyMatch, also using the friendly confederation.
    /// </summary>
    public bool MayPlayChallengeMatch()
    {
        if (Club == null)
        {
            return false;
        }

        List<PlayerUnconvocabilityReason> unconvocabilities;
        List<PlayerReserveReason> convocabilities;
        PlayerConvocability convocability = ConvocationRuler.GetPlayerConvocability(
                                               this, Club,
                                               ConvocationCoachMode.DontCheckCoachRelation,
                                               ConvocationEnergyMode.CheckEnergy,
                                               StaticConf.Management.ConfederationIds.Friendly,
                                               out unconvocabilities, out convocabilities);
        if (convocability == PlayerConvocability.Unconvocable)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts the minigame at the current challenge level for any defined challenge other than
    /// MATCH; MATCH and UNDEFINED return false.
    /// </summary>
    public bool StartChallengeTraining()
    {
        if (data.CurrentChallenge != Utils.ChallengeType.UNDEFINED && data.CurrentChallenge != Utils.ChallengeType.MATCH)
        {
            Utils.ChallengeTraining.StartNew(Data.CurrentChallenge, Data.CurrentChallengeLevel, Utils.ChallengeTraining.GivePrize);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Schedules the challenge match one level above the current challenge level; does nothing for
    /// other challenge types.
    /// </summary>
    public void GenerateChallenge()
    {
        if (data.CurrentChallenge == Utils.ChallengeType.MATCH)
        {
            MatchPlayer.GetInstance().GenerateAndScheduleChallengeMatch(this, data.CurrentChallengeLevel + 1);
        }
    }

    /// <summary>
    /// Flattens every signed team's qualifications, tagging each with that team's hash code.
    /// </summary>
    public List<PlayerCompetitionQualification> GetCompetitionsQualifications()
    {
        List<PlayerCompetitionQualification> competitionsQualifications = new List<PlayerCompetitionQualification>();

        for( int teamIndex = 0; teamIndex < teams.Count; teamIndex++ )
        {
            Team team = teams[teamIndex];
            List<CompetitionQualification> teamCompetitionsQualifications = team.GetCompetitionsQualifications();
            for (int qualificationIndex = 0; qualificationIndex < teamCompetitionsQualifications.Count; qualificationIndex++)
            {
                CompetitionQualification qualification = teamCompetitionsQualifications[qualificationIndex];
                competitionsQualifications.Add(new PlayerCompetitionQualification(qualification.compInstId, qualification.phaseNum, team.Data.HashCode));
            }
        }

        return competitionsQualifications;
    }
    
    /// <summary>
    /// Null without a club or a current league instance. While both the league instance and its
    /// first phase are running, the week comes from the group the main player's club plays in
    /// (groupNum is 1-based, hence the -1); otherwise it falls back to the league definition's
    /// first phase.
    /// </summary>
    public WeekOfYear? GetLastLeagueRoundRobinWeek(){
        if(
            Club == null
            || Club.CurrentLeagueInstance == null
        ){
            return null;
        }
        
        if(Club.CurrentLeagueInstance.Status == CompetitionStatus.Running){
            if( Club.CurrentLeagueInstance.GetPhase(1).status == CompetitionStatus.Running ){
                List<PhaseAndGroupNum> phasesNums = Club.CurrentLeagueInstance.GetPhasesNumsAndGroupTeamPlaysIn(ManagementDataManager.GetInstance().MainPlayer.Club);
                PhaseAndGroupNum phaseAndGroup = phasesNums[0];
                return Club.CurrentLeagueInstance.GetPhase(1).groups[ phaseAndGroup.groupNum-1 ].GetLastMatchWeekOfYear();
            }
        }
        
        return CurrentLeague.Phases[0].LastMatchesWeek;
    }
    
        /// <summary>
        /// Same branching as GetLastLeagueRoundRobinWeek. In the fallback, the instance's year is
        /// added to the year of the definition's week: a week of year 1 in an instance of year 3
        /// gives year 4.
        /// </summary>
        public WeekOfYear? GetWeekWithNumLeagueRoundRobinMatchesLeft( int numMatches ){
        if(
                Club == null
                || Club.CurrentLeagueInstance == null
                ){
                return null;
            }
        
        if(Club.CurrentLeagueInstance.Status == CompetitionStatus.Running){
                if( Club.CurrentLeagueInstance.GetPhase(1).status == CompetitionStatus.Running ){
                    List<PhaseAndGroupNum> phasesNums = Club.CurrentLeagueInstance.GetPhasesNumsAndGroupTeamPlaysIn(ManagementDataManager.GetInstance().MainPlayer.Club);
                    PhaseAndGroupNum phaseAndGroup = phasesNums[0];
                    return Club.CurrentLeagueInstance.GetPhase(1).groups[ phaseAndGroup.groupNum-1 ].GetWeekWithNumMatchesLeft( Club.Data.CompleteId, numMatches );
                }
            }
        
        WeekOfYear returnWeek = CurrentLeague.Phases[0].GetWeekWithNumMatchesLeft( numMatches );
        returnWeek.year += Club.CurrentLeagueInstance.Year;
        return returnWeek;
    }

    /// <summary>
    /// Checks, in order, for an ongoing negotiation with the same team and then whether the press
    /// agent's level reaches the team's requirement. Only then does PlayerData start a negotiation
    /// lasting the team's computed number of weeks.
    /// </summary>
    public PlayerData.StartAgentNegotiationResult StartNegotiation( Team team )
    {
        if( Data.AgentNegotiationTeamId == team.Data.CompleteId ){
            return PlayerData.StartAgentNegotiationResult.OngoingiWithSameTeam;
        }else if( team.AgentNecessaryLevel > Data.Staff.pressAgentLevel ){
            return PlayerData.StartAgentNegotiationResult.InsufficientAgentLevel;
        }
        return Data.StartNegotiation( team, team.GetAgentNegotiationNumWeeks(this) );
    }

    /// <summary>
    /// Inside the end-of-year offers window the offer is generated now and the negotiation is
    /// marked as already offered; outside it the offer is deferred to the next window.
    /// </summary>
    public void ImmediateNegotiation( Team team ){
        if(ManagementDataManager.GetInstance().selectedGame.InEndYearContractsOffersWeeks)
        {
            PlayersContractsHandler.GeneratePlayerTeamOffer(this, team.Data.CompleteId);
            Data.ImmediateNegotiation( team.Data.CompleteId, PlayerData.CompletedNegotiationMode.AlreadyGeneratedOffer );
        }
        else
        {
            Data.ImmediateNegotiation( team.Data.CompleteId, PlayerData.CompletedNegotiationMode.GenerateOfferInNextOffserWindow );
        }
    }

    /// <summary>
    /// Completes only when teamId is the team being negotiated with, and returns false otherwise;
    /// offer timing follows the same window rule as ImmediateNegotiation.
    /// </summary>
    public bool CompletedNegotiation( TeamId teamId ){
        if( Data.AgentNegotiationTeamId == teamId )
        {
            if(ManagementDataManager.GetInstance().selectedGame.InEndYearContractsOffersWeeks)
            {
                PlayersContractsHandler.GeneratePlayerTeamOffer(this, teamId);
                Data.CompletedNegotiation( PlayerData.CompletedNegotiationMode.AlreadyGeneratedOffer );
            }
            else
            {
                Data.CompletedNegotiation( PlayerData.CompletedNegotiationMode.GenerateOfferInNextOffserWindow );
            }

            return true;
        }

        return false;
    }
    
    /// <summary>
    /// True when the agent already negotiated an offer with the team, or when any contract with it
    /// exists in any phase.
    /// </summary>
    public bool AgentHasAlreadyNegotiated( Team team )
    {
        if( Data.AgentNegotiatedOffers.Contains(team.Data.CompleteId) ){
            return true;
        }
        PlayerContract contract = GetContractByContractorID( team.Data.CompleteId );
        if( contract == null ){
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// True when any league is still under negotiation or any contract is in a phase other than
    /// Signed.
    /// </summary>
    public bool HasInterestedLeaguesOrClubs()
    {
        if( data.NegotiatingLeagues.Count > 0 ){
            return true;
        }
        
        List<PlayerContract> playerContracts = Contracts;
        for (int i = 0; i < playerContracts.Count; i++)
        {
            PlayerContract contract = playerContracts[i];
            if( contract.Data.phase != ContractPhase.Signed ){
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// True when a contract with this team exists in a phase other than Signed; signed contracts
    /// with it are skipped.
    /// </summary>
    public bool IsNegotiatinContractWithTeam(Team team)
    {
        TeamId teamId = team.Data.CompleteId;
        
        for (int i = 0; i < contracts.Count; i++)
        {
            PlayerContract contract = contracts[i];
            if( contract.Data.contractorId == teamId ){
                if( contract.Data.phase != ContractPhase.Signed ){
                    return true;
                }
            }
        }
        
        return false;
    }
    
    public bool MayNegotiate( Team team )
    {
        return team.AgentNecessaryLevel <= Data.Staff.pressAgentLevel;
    }

    /// <summary>
    /// Returns -1 when the agent level is too low. Otherwise the cost is 8 times the negotiation
    /// weeks divided by 99 in integer arithmetic, plus 2: 50 weeks gives 400/99 = 4 and a cost of
    /// 6, 10 weeks gives 80/99 = 0 and a cost of 2, and 99 weeks gives 10.
    /// </summary>
    public int GetImmediateNegotiationCost( Team team )
    {
        if( MayNegotiate(team) ){
            int negotiationNumWeeks = team.GetAgentNegotiationNumWeeks( this );
            int maxNumWeeks = 99;
            int maxCost = 8;
            int negotiationCost = maxCost * negotiationNumWeeks / maxNumWeeks + 2;
            return negotiationCost;
        }
        
        return -1;
    }

    /// <summary>
    /// Completes the agent negotiation once the current calendar time reaches its end time, and
    /// does nothing before that.
    /// </summary>
    public void UpdateAgentNegotiation()
    {
        if(
            Data.AgentIsNegotiating
            && ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime >= Data.AgentNegotiationEndTime )
        {
            CompletedNegotiation( Data.AgentNegotiationTeamId );
        }
    }
    
    public struct MayUpgradeAgentResult
    {
        public bool mayUpgrade;
        public List<PlayerData.PlayerFootballSkill> insufficientSkills;
    }
    
    /// <summary>
    /// Level 6 is the top agent level and returns mayUpgrade false with an empty skill list.
    /// Otherwise every equipped skill must reach the minimum for the next level; the skills below
    /// it are returned, and an empty list means the upgrade is allowed. In an online match
    /// FootballSkillsWithEquip returns the online skills, so those are checked instead.
    /// </summary>
    public MayUpgradeAgentResult MayUpgradeAgent()
    {
        int currentAgentLevel = Data.Staff.pressAgentLevel;
        
        if( currentAgentLevel == 6 )
        {
            MayUpgradeAgentResult result;
            result = new MayUpgradeAgentResult();
            result.mayUpgrade = false;
            result.insufficientSkills = new List<PlayerData.PlayerFootballSkill>();
            return result;
        }
        
        int requiredSkillLevel = PlayersContractsHandler.MinSkillforAgentLevel( currentAgentLevel+1 );
        List<PlayerData.PlayerFootballSkill> insufficientSkills = FootballSkillsWithEquip.GetSkillsBelow( requiredSkillLevel );
        
        if( insufficientSkills.Count == 0 ){
            return new MayUpgradeAgentResult(){
                mayUpgrade = true,
                insufficientSkills = insufficientSkills
            };
        }
        
        MayUpgradeAgentResult result2;
        result2 = new MayUpgradeAgentResult();
        result2.mayUpgrade = false;
        result2.insufficientSkills = insufficientSkills;
        return result2;
    }

    /// <summary>
    /// Succeeds if either a persistent or a single-use power shot exists, but only the single-use
    /// level is consumed, so a trained shot stays available; the curve shot and focus methods below
    /// follow the same rule.
    /// </summary>
    public bool UsePowerShot()
    {
        if (HasPowerShot)
        {
            singleUsePowerShotLevel = 0;
            return true;
        }
        return false;
    }

    public bool UseCurveShot()
    {
        if (HasCurveShot)
        {
            singleUseCurveShotLevel = 0;
            return true;
        }
        return false;
    }
    public bool UseFocus()
    {
        if (HasFocus)
        {
            singleUseFocusLevel = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Always overwrites the single-use level, even with a lower one, and returns whether it rose:
    /// holding 3 and granting 2 returns false and leaves 2.
    /// </summary>
    public bool GrantSingleUsePowerShot(int level)
    {
        bool changed = level > singleUsePowerShotLevel;
        singleUsePowerShotLevel = level;
        return changed;
    }

    public bool GrantSingleUseCurveShot(int level)
    {
        bool changed = level > singleUseCurveShotLevel;
        singleUseCurveShotLevel = level;
        return changed;
    }

    public bool GrantSingleUseFocus(int level)
    {
        bool changed = level > singleUseFocusLevel;
        singleUseFocusLevel = level;
        return changed;
    }

    /// <summary>
    /// Keeps the larger of the current and offered bonus, so grants do not stack: granting 3 then 5
    /// gives 5, and granting 5 then 3 keeps 5.
    /// </summary>
    public void GrantPowerBonus(int value)
    {
        tempSkillsMod.power = Mathf.Max(tempSkillsMod.power, value);
    }

    public void GrantTechniqueBonus(int value)
    {
        tempSkillsMod.technique = Mathf.Max(tempSkillsMod.technique, value);
    }

    public void GrantVisionBonus(int value)
    {
        tempSkillsMod.vision = Mathf.Max(tempSkillsMod.vision, value);
    }

    public void GrantControlBonus(int value)
    {
        tempSkillsMod.control = Mathf.Max(tempSkillsMod.control, value);
    }

    public void GrantEnduranceBonus(int value)
    {
        tempSkillsMod.endurance = Mathf.Max(tempSkillsMod.endurance, value);
    }

    public void ClearSkillSTempMods()
    {
        tempSkillsMod.power = 0;
        tempSkillsMod.technique = 0;
        tempSkillsMod.vision = 0;
        tempSkillsMod.control = 0;
        tempSkillsMod.endurance = 0;
    }

    /// <summary>
    /// Per-match bonuses added on top of the equipped skills in FootballSkillsWithEquipAndTempMod
    /// and zeroed by ClearSkillSTempMods.
    /// </summary>
    private FootballSkillsData tempSkillsMod = new FootballSkillsData();

    /// <summary>
    /// Same overwrite-and-report rule as the single-use grants: the new level is stored and the
    /// result says whether it rose.
    /// </summary>
    public bool GrantOpportunitiesAttack(int level)
    {
        bool changed = level > opportunitiesAttackBonus;
        opportunitiesAttackBonus = level;
        return changed;
    }

    public bool GrantOpportunitiesDefense(int level)
    {
        bool changed = level > opportunitiesDefenseBonus;
        opportunitiesDefenseBonus = level;
        return changed;
    }

    public bool GrantOpportunitiesOverall(int level)
    {
        bool changed = level > opportunitiesOverallBonus;
        opportunitiesOverallBonus = level;
        return changed;
    }

    /// <summary>
    /// Disallowed in the level-2 street league and while the player lacks the health to play;
    /// otherwise allowed, including with no league.
    /// </summary>
    public bool MayEnableFriendMatch()
    {
        CompetitionData currentLeague = CurrentLeague;
        if( currentLeague != null
            && currentLeague.Type == CompetitionType.StreetLeague
            && currentLeague.Level == 2
        ){
            return false;
        }

        if( !Data.HasHealthToPlay )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// When friendly matches may not be enabled, the stored flag is switched off before it is read,
    /// so the result is false in that case and stays off afterwards.
    /// </summary>
    public bool FriendlyMatchIsEnabled()
    {
        if( !MayEnableFriendMatch() ){
            Data.DisableFriendlyMatch();
        }

        return Data.FriendlyMatchEnabled;
    }

    /// <summary>
    /// Backing record from which every derived value and relayed event comes.
    /// </summary>
    private PlayerData data;
    private Country country;
    private int headBlendshapeId;
    private List<Match> scheduledMatches;
    private List<PlayerContract> contracts = new List<PlayerContract>();
    private List<int> skippingWeekMatchesConfederationsIds = new List<int>();
    /// <summary>
    /// Cache written by UpdateFootballSkillsWithEquip and read by the two equipped-skills
    /// properties.
    /// </summary>
    private FootballSkillsData footballSkillsWithEquip;
    private FootballSkillsData onlineSkills;
    private int itemsEnergyRegeneration;
    private int itemsStyle;
    private int challengeChance;

    /// <summary>
    /// Teams of signed contracts as last computed by UpdateTeams; the base for the register and
    /// unregister diff and for the competition event subscriptions.
    /// </summary>
    private List<Team> teams = new List<Team>();

    /// <summary>
    /// True while the PlayerData handlers are attached; it prevents double subscription and makes
    /// the unsubscribe step a no-op when nothing was attached.
    /// </summary>
    private bool observingData;
    private IDisposable playerDataUnsubscriber;
}

}
