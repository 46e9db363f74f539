/*
 * Holds one choice: its fixed Choices type, the outcome info it applies, and the id of the event
 * that follows.
 */
namespace LifeEvents
{
    public class LifeEventChoice
    {
        public readonly Choices Type;
        public LifeEventChoiceInfo Info = new LifeEventChoiceInfo();
        public string nextEventId = string.Empty;

        public LifeEventChoice(Choices type)
        {
            Type = type;
        }
    }
}
