/*
 * An abstract life event that builds its page and its choices through a fixed order of overridable
 * hooks. CreateEventInfo makes a fresh customization and passes it to SetCustomization. It then
 * builds either one Ok choice or a Yes and a No choice, running SetOk, SetYes or SetNo and then
 * SetNextEvent for each. Requirements are always created as LifeEventDefaultRequirements, and the
 * base-typed requirement overrides cast them and forward them to the typed hooks. ApplyChoice can
 * disable the event before the base handling runs.
 */
using UnityEngine;
using LifeEvents;
using UIMenu;
using FootballManagement;

namespace LifeEvents
{
    public abstract class SoccerLifeEvent : LifeEvent
    {
        /// <summary>
        /// Default leaves the event enabled after a choice; AutoDisable turns it off as soon as any
        /// choice is applied.
        /// </summary>
        public enum SoccerEventType : int { Default, AutoDisable }
        /// <summary>
        /// Single builds one Ok choice; Double builds a Yes and a No choice.
        /// </summary>
        public enum SoccerEventChoice : int { Single, Double }

        EventCustomization customization;
        SoccerEventType type;
        SoccerEventChoice choice;

        public SoccerLifeEvent(string eventId, LifeEventStyle style, SoccerEventType type, SoccerEventChoice choice) :
            base(eventId, style)
        {
            this.type = type;
            this.choice = choice;
        }

        protected virtual void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        { }

        protected virtual void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        { }

        protected virtual void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        { }

        protected virtual void SetCustomization(ref EventCustomization customization)
        { }

        protected virtual void SetRequirements(ref LifeEventDefaultRequirements requirements)
        { }

        protected virtual void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
        { }

        protected virtual void SetNextEvent(Choices choice, ref string nextEventId)
        { }

        protected override void CreateRequirements(out LifeEventBaseRequirements requirements)
        {
            requirements = new LifeEventDefaultRequirements();
        }

        protected override void CreateEnablingRequirements(out LifeEventBaseRequirements requirements)
        {
            requirements = new LifeEventDefaultRequirements();
        }

        protected override void SetRequirements(ref LifeEventBaseRequirements requirements)
        {
            // The cast holds because CreateRequirements only ever creates
            // LifeEventDefaultRequirements; any other requirements type would throw
            // InvalidCastException here.
            LifeEvents.LifeEventDefaultRequirements defaultRequirements = (LifeEvents.LifeEventDefaultRequirements)requirements;
            SetRequirements(ref defaultRequirements);
            // Stored back because the typed hook takes the value by ref and may replace it.
            requirements = defaultRequirements;
        }

        protected override void SetEnablingRequirements(ref LifeEventBaseRequirements requirements)
        {
            LifeEvents.LifeEventDefaultRequirements defaultRequirements = (LifeEvents.LifeEventDefaultRequirements)enablingRequirements;
            SetEnablingRequirements(ref defaultRequirements);
            enablingRequirements = defaultRequirements;
        }

        protected override LifeEventInfo CreateEventInfo()
        {
            // A new customization is made on every call, so nothing set for an earlier build
            // carries over.
            customization = new EventCustomization(1);

            SetCustomization(ref customization);

            if(choice == SoccerEventChoice.Single)
                return CreateSingleChoiceEventInfo();
            else
                return CreateDoubleChoiceEventInfo();
        }

        private LifeEventInfo CreateSingleChoiceEventInfo()
        {
            LifeEventChoice ok = new LifeEventChoice(LifeEvents.Choices.Ok);
            // The Ok hook runs before SetNextEvent, so a next event id set by the hook can be
            // overwritten by SetNextEvent.
            SetOk(ref customization, ref ok.Info);
            SetNextEvent(LifeEvents.Choices.Ok, ref ok.nextEventId);
            return new LifeEventInfo(customization, new LifeEventChoice[] { ok });
        }

        private LifeEventInfo CreateDoubleChoiceEventInfo()
        {
            LifeEventChoice yes = new LifeEventChoice(LifeEvents.Choices.Yes);
            // Yes is built before No, and both get the same customization, so anything SetNo
            // writes to it wins over SetYes.
            SetYes(ref customization, ref yes.Info);
            SetNextEvent(LifeEvents.Choices.Yes, ref yes.nextEventId);

            LifeEventChoice no = new LifeEventChoice(LifeEvents.Choices.No);
            SetNo(ref customization, ref no.Info);
            SetNextEvent(LifeEvents.Choices.No, ref no.nextEventId);

            return new LifeEventInfo(customization, new LifeEventChoice[] { yes, no });
        }

        public override void ApplyChoice(LifeEventChoice choice)
        {
            // The event is disabled before base.ApplyChoice runs, so the base handling already
            // sees it as disabled.
            if (type == SoccerEventType.AutoDisable)
                this.enabled = false;

            base.ApplyChoice(choice);
        }


    }
}
