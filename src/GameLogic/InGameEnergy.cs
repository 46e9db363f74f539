/*
 * Observes the match simulator and drains the player's energy as match time passes. Each
 * notification charges the time since the previous one, at a rate built from pacing, player level,
 * endurance and an adequacy modifier. lastTime advances even while inactive, so reactivating does
 * not charge the idle gap. The constructor reads the main player and the active match, so both
 * must exist by then.
 */
using FootballManagement;
using MatchSimulator;
using System;

namespace GameLogic
{
   public class InGameEnergy : IObserver<Simulator>
   {
        /// <summary>
        /// Starts at 0, so the first notification charges from match time 0.
        /// </summary>
        float lastTime = 0.0f;
        float endurance;
        bool active = true;
        float pacing;
        float adequacyEnergyConsumptionModifier;

        public InGameEnergy ()
        {
            // Default pacing until SetPacing replaces it.
            pacing = 0.7f;
            ResetInGameEnergy ();
            CalculateConsumptionLevel ();
        }

        public void SetPacing (float val){
            pacing = val;
        }

        public void ResetInGameEnergy ()
        {
            endurance = ManagementDataManager.GetInstance ().MainPlayer.FootballSkillsWithEquip.endurance;
        }

        #region IObserver implementation

        public void OnCompleted ()
        {
        }

        public void OnError (Exception error)
        {
        }

        #endregion

        public void Activate()
        {
            active = true;
        }

        public void Deactivate()
        {
            active = false;
        }

        public void OnNext (Simulator simulator)
        {
            SoccerResponseData data = (SoccerResponseData)simulator.SimulationData.ResponseData;
            // An injury outcome on the main player returns before lastTime moves, so the next
            // notification also charges this interval.
            if (data.ActivePlayer != null && data.OutcomeId == MatchSimulator.StaticConf.ID.Outcome.injury && ((data.ActivePlayer.Flags & MatchPlayerFlags.Main) > 0))
                return;
            
            SimulatorMatchData simulatorMatchData = simulator.MatchData as SimulatorMatchData;
            TimeNotification (simulatorMatchData.MatchTime);
        }

        void TimeNotification (float nTime)
        {
            if (active)
                UpdateEnergy (nTime); 
            lastTime = nTime;
        }
                
        void UpdateEnergy (float nTime)
        {
            float deltaTime = nTime - lastTime;

            // Skips charging when match time did not advance or went back, or when no energy is
            // left.
            if (deltaTime > 0 && GameInfo.HasEnergy ()) {
                float energy = CalculateEnergyConsumption (deltaTime);
                GameInfo.RemoveEnergy (energy);
            }
        }
                
        /// <summary>
        /// Example with a pacing multiplier of 1, level 50 and endurance 80: 1 + 2·1·0.5 = 2, then
        /// (1.5 − 0.8)·2 = 1.4 plus the modifier. A delta of 2 with modifier 0 drains 2.8.
        /// </summary>
        float CalculateEnergyConsumption (float deltaTime)
        {
            float energyConsumption = MatchDataUtils.GetPacingEnergyConsumptionMultiplier (pacing); 
            float adjustedEnergyConsumption = 2 * energyConsumption * (ManagementDataManager.GetInstance ().MainPlayer.Data.Stats.Level / 100f);
            energyConsumption += adjustedEnergyConsumption;
            float energyLimitada = (1.5f - (endurance / 100.0f)) * energyConsumption + adequacyEnergyConsumptionModifier;
            return deltaTime * energyLimitada;
        }

        /// <summary>
        /// The modifier stays 0 unless endurance is the most inadequate skill; then it is 0.1,
        /// raised by the adequacy level. Example: DeltaPoints −20 gives 0.2, so NotQuiteAdequate
        /// yields 0.9 + 0.18 = 1.08.
        /// </summary>
        void CalculateConsumptionLevel ()
        {
            SkillsAdequacy skillsAdequacy = AdequacyEvaluator.Evaluate (ManagementDataManager.GetInstance ().MainPlayer, MatchPlayer.GetInstance ().ActiveMatchInPlay.match);
            SkillAdequacyData skillAdequacy = skillsAdequacy.GetSkillAdequacy (SkillsAdequacyID.ENDURANCE);
            PlayerData.PlayerFootballSkill? mostInadequateSkill = skillsAdequacy.mostInadequateSkill;

            if (mostInadequateSkill.HasValue && mostInadequateSkill.Value == PlayerData.PlayerFootballSkill.Endurance) {
                int resultAdequacySkillPoint = -skillAdequacy.DeltaPoints;
                float modifier = resultAdequacySkillPoint / 100.0f;

                adequacyEnergyConsumptionModifier = 0.1f;

                switch (skillAdequacy.adequacy) {
                case SkillAdequacy.NotQuiteAdequate:         
                    adequacyEnergyConsumptionModifier = 0.9f + (modifier * 0.9f) ;              
                    break;
                case SkillAdequacy.Inadequate:                                         
                    adequacyEnergyConsumptionModifier = 1.4f + (modifier * 1.4f) ;              
                    break;
                }
            }
        }

        /// <summary>
        /// Only deactivates; nothing here turns tracking back on.
        /// </summary>
        public void HandleOnPlayerStatusChanged (FootballManagement.PlayerStatusInMatch pStatus)
        {
            if (active)
            {
                if (pStatus == PlayerStatusInMatch.Expelled || pStatus == PlayerStatusInMatch.BenchedForSubstitution)
                {
                    Deactivate ();
                }
            }
        }

        ~InGameEnergy ()
        {
        }
   }
}
