/*
 * Configuration for the soccer director: time thresholds, overtime and penalty switches, first-leg
 * goals and a set of special rules. A PhaseProgram is a scripted list of phases walked with a
 * cursor. Each step pins the schema extraction range on SimulatorConfiguration to that entry's
 * schemaIndex. When no rules are given, a private default SoccerSpecialRules instance is used.
 */
using MatchSimulator;

public class SoccerDirectorData : BaseDirectorData
{
    public class PhaseProgramEntry
    {
        public int phaseCategory = -1;
        public int phaseId = -1;
        public int attempts;
        public int[] outcomeIds;
        public int schemaIndex;
        public string[] tags;

        public object param;

        /// <summary>
        /// Returns the first tag, or an empty string when tags is null or empty.
        /// </summary>
        public string mainTag { get { return tags != null && tags.Length > 0 ? tags[0] : string.Empty; } }
        /// <summary>
        /// Linear scan of outcomeIds; returns false when the array is null.
        /// </summary>
        public bool HasOutcome(int outcomeId)
        {
            if (outcomeIds != null)
            {
                for (int i = 0; i < outcomeIds.Length; ++i)
                    if (outcomeIds[i] == outcomeId)
                        return true;
            }
            return false;
        }

        public int OutcomeIdsCount { get { return outcomeIds == null ? 0 : outcomeIds.Length; } }
    }

    public class PhaseProgram
    {
        /// <summary>
        /// The cursor starts at -1, before the first entry, so the first NextEntry lands on index
        /// 0.
        /// </summary>
        int idx = -1;
        System.Collections.Generic.List<PhaseProgramEntry> entries = new System.Collections.Generic.List<PhaseProgramEntry>();

        public void AddProgram(int phaseCategory, int phaseId, int schemaIndex)
        {
            AddProgram(phaseCategory, phaseId, schemaIndex, null, null, null);
        }

        public void AddProgram(int phaseCategory, int phaseId, int schemaIndex, int[] outcomeIds)
        {
            AddProgram(phaseCategory, phaseId, schemaIndex, outcomeIds, null, null);
        }

        /// <summary>
        /// The shorter overloads pass null for outcomes, param and tags. Calling this one with no
        /// tags gives an empty array instead, and mainTag handles either case.
        /// </summary>
        public void AddProgram(int phaseCategory, int phaseId, int schemaIndex, int[] outcomeIds, object param, params string[] tags)
        {
            PhaseProgramEntry entry = new PhaseProgramEntry();
            entry.phaseCategory = phaseCategory;
            entry.phaseId = phaseId;
            entry.outcomeIds = outcomeIds;
            entry.schemaIndex = schemaIndex;
            entry.param = param;
            entry.tags = tags;

            entries.Add(entry);
        }

        /// <summary>
        /// Advances the cursor and, while it stays in range, makes that entry current and sets both
        /// ends of the schema extract range to its schemaIndex, which limits extraction to that
        /// single index. Each call raises idx even past the end, and currentEntry then keeps the
        /// last entry.
        /// </summary>
        public bool NextEntry()
        {
            if (++idx < entries.Count)
            {
                currentEntry = entries[idx];
                SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractMinIndexRange, currentEntry.schemaIndex);
                SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractMaxIndexRange, currentEntry.schemaIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only rewinds the cursor; the entries and currentEntry are kept, so HasProgram stays
        /// true.
        /// </summary>
        public void Restart()
        {
            idx = -1;
        }

        public void Clear()
        {
            idx = -1;
            entries.Clear();
            currentEntry = null;
        }

        public bool HasProgram { get { return currentEntry != null; } }
        public int ProgramCount { get { return entries.Count; } }
        /// <summary>
        /// Always false for an empty program.
        /// </summary>
        public bool EndOfProgram { get { return entries.Count > 0 && idx >= entries.Count; } }

        public int currentEntryIndex { get { return idx; } }
        public PhaseProgramEntry currentEntry { get; private set; }
    }

    public class SoccerSpecialRules
    {
        public int forceExpirationCounter = 0;
        public bool forceExpiration = false;
        public int forcePhaseCategory = -1;
        public int forcePhaseId = -1;
        public int forcePlayerId = -1;
        public int forceTeamId = -1;//ball possesion team
        public int forceKickoffTeamId = -1;
        public int maxActionToPlay = -1;
        public int minSchemaExtractIndex = -1;
        public int maxSchemaExtractIndex = -1;
        public PhaseProgram phaseProgram = new PhaseProgram();
    }

    /// <summary>
    /// Default thresholds in match minutes: half time and full time of regular play, then the same
    /// for extra time.
    /// </summary>
    public float RegularPauseTimeThreshold = 45f;
    public float RegularEndTimeThreshold = 90f;
    public float OvertimePauseTimeThreshold = 105f;
    public float OvertimeEndTimeThreshold = 120f;

    public bool Overtime;
    public bool Penalties;
    public int firstLegHomeTeamGoals;
    public int firstLegAwayTeamGoals;

    public SoccerDirectorData(SoccerSpecialRules specialRules)
    {
        // The default instance is kept, so SetSpecialRules(null) returns to the same object, and
        // anything stored in it, such as its phase program, persists across switches.
        defaultSpecialRules = new SoccerSpecialRules();
        customSpecialRules = (specialRules == null ? defaultSpecialRules : specialRules);
    }

    SoccerSpecialRules defaultSpecialRules;
    SoccerSpecialRules customSpecialRules;
    public SoccerSpecialRules SpecialRules { get { return customSpecialRules; } }

    public void SetSpecialRules(SoccerSpecialRules specialRules)
    {
        customSpecialRules = (specialRules == null ? defaultSpecialRules : specialRules);
    }
}
