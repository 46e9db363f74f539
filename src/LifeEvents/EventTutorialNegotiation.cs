/*
 * Shows an agent popup that explains negotiation, and IsAvailable always returns false, so it
 * appears only when raised directly. Choosing Ok runs the callback set through OnAccepted and
 * records the tutorial_negotiation preference. The enabling requirements check that the same
 * preference is absent, and the base constructor evaluates them, so instances built after the
 * preference exists start disabled.
 */
using System;
using System.Linq;


namespace LifeEvents
{
    public class EventTutorialNegotiation : SoccerLifeEvent
    {
        public const string EventID = "EventTutorialNegotiation";
        private const string agentKey = "AgentKey";
        private const string infoNegoKey = "InfoNegoKey";
        private const string negotiationKey = "NegotiationKey";

        /// <summary>
        /// Optional; when it is null, accepting runs nothing extra.
        /// </summary>
        private Action onAccepted;

        public EventTutorialNegotiation() :
            base(EventID, LifeEventStyle.CharacterWithChoose, SoccerEventType.AutoDisable, SoccerEventChoice.Single)
        {
        }

        public Action OnAccepted
        {
            set { onAccepted = value; }
        }

        public override void ApplyChoice(LifeEventChoice choice)
        {
            base.ApplyChoice(choice);

            // Runs after the base has applied the choice modifiers and picked the next child
            // event.
            if (choice.Type == Choices.Ok && onAccepted != null)
            {
                onAccepted();
            }
        }

        public override bool IsAvailable()
        {
            return false;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage(
                   LanguageLabelManager.Instance().GetText(agentKey),
                   LanguageLabelManager.Instance().GetText(infoNegoKey),
                   "character_agent");

            customization.SetChoice(Choices.Ok, LanguageLabelManager.Instance().GetText("OkMessage"));
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.CreateLocalPref = "tutorial_negotiation";
        }

        protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.LocalPrefNotExists = "tutorial_negotiation";
        }
    }
}
