/*
 * Holds what a life event popup needs: the event id and info, indicators keyed by int, and yes and
 * no callbacks given the id, info and choice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UIMenu
{
    public class PopupEventParam : PopUpParameters
    {
        public String eventId = string.Empty;
        public Action<String, LifeEvents.LifeEventInfo, LifeEvents.LifeEventChoice> callbackYes;
        public Action<String, LifeEvents.LifeEventInfo, LifeEvents.LifeEventChoice> callbackNo;
        public LifeEvents.LifeEventInfo eventInfo;
        public Dictionary<int, LifeEvents.IndicatorInfo> indicators;
    }
}
