/*
 * Abstract base for requirement sets; derived classes fill them in and evaluate them through
 * CheckRequirements. Each assignment to InvolvedTeamIsValid marks it as required and adds one to
 * TotalRequirements. Reset clears both counters before ResetRequirements runs, and LifeEvent calls
 * Reset before each SetRequirements pass.
 */
using UnityEngine;
using FootballManagement;

namespace LifeEvents
{
    public abstract class LifeEventBaseRequirements
    {
        public Team InvolvedTeam;
        public PlayerContract InvolvedContract;

        bool involvedTeamIsValid;
        public bool RequiredInvolvedTeamIsValid { get; private set; }
        public bool InvolvedTeamIsValid { get { return involvedTeamIsValid; } set { involvedTeamIsValid = value; RequiredInvolvedTeamIsValid = true; TotalRequirements++; } }

        protected abstract bool CheckRequirements();
        protected abstract void ResetRequirements();

        public int TotalRequirements { get; protected set; }

        protected LifeEventBaseRequirements()
        {
        }

        public bool Check()
        {
            return CheckRequirements();
        }

        public void Reset()
        {
            RequiredInvolvedTeamIsValid = false;
            TotalRequirements = 0;
            ResetRequirements();
        }
    }
}
