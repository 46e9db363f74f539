using System.Collections.Generic;
using UnityEngine;


namespace LifeEvents
{
    public abstract class LifeEvent
    {
        protected abstract LifeEventInfo CreateEventInfo();

        public readonly string EventID;
        /// <summary>
        /// Static counter shared by all events. Each construction takes the next value starting at
        /// 1, with no locking.
        /// </summary>
        private static int uidCounter = 0;
        public int EventUID{ get; private set; }

        private LifeEventStyle style;

        protected LifeEventBaseRequirements requirements;
        protected LifeEventBaseRequirements enablingRequirements;

        public bool enabled{ get; protected set; }

        private bool initialized;

        private LifeEvent nextChildEvent;
       	private List<LifeEvent> childEvents = new List<LifeEvent>();


        public LifeEvent(string eventId, LifeEventStyle eventstyle)
        {
            this.EventUID = ++uidCounter;
            this.EventID = eventId;
            this.style = eventstyle;

            // Order matters. IsEnabled calls Reset on enablingRequirements, so
            // CreateEnablingRequirements must give a non-null object. These virtual calls run
            // before derived constructor bodies, so overrides cannot rely on fields set there.
            CreateRequirements(out requirements);
            CreateEnablingRequirements(out enablingRequirements);

            // Evaluated once here. Afterwards only subclasses change enabled.
            enabled = IsEnabled();
        }

        ~LifeEvent()
        {
        }

        public LifeEventStyle Style
        {
            get { return this.style; }
        }

        public LifeEventStyle SetStyle
        {
            set { this.style = value; }
        }

        #region ChildsOperations
        protected void AddChildEvent(LifeEvent lifeEvent)
        {
            childEvents.Add(lifeEvent);
        }

        /// <summary>
        /// Linear search that returns the first child with a matching id, or null.
        /// </summary>
        public LifeEvent GetChildEvent(string eventId)
        {
            for(int i = 0; i < childEvents.Count; ++i)
            {
                if (childEvents[i].EventID == eventId)
                    return childEvents[i];
            }
            return null;
        }

        public LifeEvent NextChildEvent
        {
            get { return nextChildEvent; }
        }
        #endregion

        #region Requirements
        protected virtual void CreateRequirements(out LifeEventBaseRequirements requirements)
        {
            requirements = null;
        }

        protected virtual void SetRequirements(ref LifeEventBaseRequirements requirements)
        {
            requirements = null;
        }

        protected virtual void CreateEnablingRequirements(out LifeEventBaseRequirements requirements)
        {
            requirements = null;
        }

        protected virtual void SetEnablingRequirements(ref LifeEventBaseRequirements requirements)
        {
            requirements = null;
        }

        public virtual bool IsAvailable()
        {
            // Requirements are reset and refilled on every call, so SetRequirements must set every
            // condition each time.
            SetupRequirements();
            return requirements != null ? enabled && requirements.Check() : enabled;
        }

        private void SetupRequirements()
        {
            requirements.Reset();
            SetRequirements(ref requirements);
        }

        private void SetupEnablingRequirements()
        {
            enablingRequirements.Reset();
            SetEnablingRequirements(ref enablingRequirements);
        }
        #endregion

        public LifeEventInfo GetInfo()
        {
            SetupRequirements();
            return CreateEventInfo();
        }

        public virtual void ApplyChoice(LifeEventChoice choice)
        {
            if (choice != null)
            {
                LifeEventModifiers.ApplyChoiceModifiers(choice.Info);

                nextChildEvent = null;
                // An empty nextEventId leaves nextChildEvent null, and so does an id with no
                // matching child.
                if (choice.nextEventId != string.Empty)
                {
                    nextChildEvent = GetChildEvent(choice.nextEventId);
                }
            }
        }

        protected virtual bool IsEnabled()
        {
            SetupEnablingRequirements();
            return enablingRequirements != null ? enablingRequirements.Check() : true;
        }

        public virtual void Reset()
        {
        }

        public void Initialize()
        {
            // Init runs at most once per instance.
            if (!initialized)
            {
                initialized = true;
                Init();
            }
        }

        protected virtual void Init()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
