/*
 * Keeps a single registry of timed components keyed by integer id and drives them from a
 * GameClock. Assigning SetGameClock hooks the clock's OnUpdate to the private Update, which raises
 * onTimeEvent and then advances every enabled component. The clock is started when a callback is
 * registered or a timer is started. It is stopped through CheckStopGameClock once no callbacks are
 * left and no component is enabled. SetGameClock must be assigned before RegisterTimeEvent or
 * StartTimer, because both call gameClock directly. GetTimeWithFormat is a standalone helper that
 * turns a second count into a clock-style string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace GameLogic
{
    public class GameTimerHUB
    {
        /// <summary>
        /// Parallel to componentsID: the component at index i belongs to the id at index i.
        /// Subscribe and UnSubscribe add and remove at the same index in both lists, which keeps
        /// the pairing intact.
        /// </summary>
        private List<GameTimedComponent> components;
        private List<int> componentsID;
        
        /// <summary>
        /// Created lazily by the Instance getter; the constructor is private, so this is the only
        /// instance.
        /// </summary>
        private static GameTimerHUB instance = null;
        
        private GameClock gameClock;
        
        
        
        /// <summary>
        /// Raised on every clock tick, before the enabled components advance.
        /// </summary>
        public event Action onTimeEvent;
        
        
        
        /// <summary>
        /// Each assignment takes over the new clock's OnUpdate, replacing whatever callback it had,
        /// so that clock's ticks reach Update. Assigning null throws at the OnUpdate line.
        /// </summary>
        public GameClock SetGameClock{ set{ gameClock = value; gameClock.OnUpdate = Update;  } }
        public static GameTimerHUB Instance
        {
            get
            {
                if (instance == null){
                    instance = new GameTimerHUB();
                }
                return instance;
            }

        }
        
        private GameTimerHUB()
        {
            components   = new List<GameTimedComponent>();
            componentsID = new List<int>();
        }
        
        public void Initialize()
        {
        }
        
        ////////////////////////////////////////////	GESTIONE FUNZIONALITA'
        ////////////////////////////////////////////
        public void RegisterTimeEvent(Action callback){
            onTimeEvent += callback;
            // Starts the clock so the new callback receives ticks, even if no component is
            // enabled.
            gameClock.StartTimer();

        }
        public void UnregisterTimeEvent(Action callback){
            onTimeEvent -= callback;
            // The clock keeps running unless this was the last callback and no component is
            // enabled.
            CheckStopGameClock();
        }
        
        
        
        ////////////////////////////////////////////	GESTIONE COMPONENTS
        ////////////////////////////////////////////
        public GameTimedComponent GetGameTimedComponent(int id)
        {
			int index = 0;
			// FindIndex writes -1 when the id is unknown, so this returns null instead of
			// throwing.
			FindIndex(id, ref index);
            return (index == -1) ? null : components[index];
        }
        public void Subscribe(GameTimedComponent component, int id){
			// A duplicate id is ignored; the component registered first keeps the id.
			if (!componentsID.Contains(id)){
            	components.Add(component);
				componentsID.Add(id);
			}
        }
        public void UnSubscribe(int id){
			int index = 0;
			// If the id was never subscribed, index stays -1 and RemoveAt throws
			// ArgumentOutOfRangeException.
			FindIndex(id, ref index);
			componentsID.RemoveAt(index);
            components.RemoveAt(index);
        }
        
        
        
        ////////////////////////////////////////////	GESTIONE TIMERS
        ////////////////////////////////////////////
        public void SetInitTimeComponent(int id, float ntime) {
            // The id must be subscribed; an unknown id gives null, and the assignment below
            // throws.
            GameTimedComponent component = GetGameTimedComponent(id);
			component.InitTime = ntime;
        }
        public void StartTimer(int id){
            GameTimedComponent component = GetGameTimedComponent(id);
            component.IsEnable = true;
            gameClock.StartTimer();
        }
        public void ResetTimer(int id){
			int index = 0;
			FindIndex(id, ref index);
			// The initial time is restored first; StartTimer then enables the component and makes
			// sure the clock runs.
			components[index].ResetInitTime();
            StartTimer(id);
        }
        public void StopTimer(int id){
            GameTimedComponent component = GetGameTimedComponent(id);
            component.IsEnable = false;
            // Disabling the last enabled timer stops the clock only if there are no onTimeEvent
            // callbacks.
            CheckStopGameClock();
        }
        public bool IsTimerRunning(int id){
            GameTimedComponent component = GetGameTimedComponent(id);
            // An unknown id reports false rather than throwing.
            return (component == null) ? false : component.IsEnable;
        }
		
		
        ////////////////////////////////////////////	UTILITY
        ////////////////////////////////////////////
		private void FindIndex(int id, ref int index) {
			// Linear scan that stops at the first match. Because Subscribe rejects duplicates,
			// this is the only match.
			for(int i = 0; i < componentsID.Count; i++) {
				if (componentsID[i] == id) {
					index = i;
					return;	
				}
			}
			index = -1;
		}

        private int NumTimerEnable()
        {
            int enabledCount = 0;
            for (int i = 0; i < components.Count; ++i)
                enabledCount = (components[i].IsEnable) ? ++enabledCount : enabledCount;
            
            return enabledCount;
        }
        
        private void CheckStopGameClock()
        {
            // All three conditions must hold. An event with every handler removed is null, and
            // that case is covered by the first check.
            if ((onTimeEvent == null || onTimeEvent.GetInvocationList().Length == 0) && NumTimerEnable() == 0 && gameClock != null)
                gameClock.StopTimer();                
        }
        
        
        
        ////////////////////////////////////////////	SAVE E LOAD
        ////////////////////////////////////////////
        public void Save()
        {
            // Each component saves itself, in subscription order.
            for (int i = 0; i < components.Count; ++i)
            {
                var component = components[i];
                component.Save();
            }
        }
        public void Load()
        {
            for (int i = 0; i < components.Count; ++i)
            {
                var component = components[i];
                component.Load();
            }
        }
        
        
        ////////////////////////////////////////////	METODI WRAPPER
        ////////////////////////////////////////////        
        public void ReceiveSecondsUpdate(int id, bool receive){
            GameTimedComponent component = GetGameTimedComponent(id);
            // Throws if the id is not subscribed, as with the other per-id setters.
            component.ReceiveSecondsUpdate = receive;            
        }
		/// <summary>
		/// time_format 
		/// 0 ore minuti secondi
		/// 1 minuti secondi
		/// 2 secondi
		/// </summary>
		public string GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT time_format, float time) {
			// For time 3725.9: hour is 1, (int)time is 3725, minutes is 125/60 = 2 and seconds is
			// 125%60 = 5. HOURS gives "01:02:05", MINUTES "02:05" (the hour is dropped, not folded
			// into the minutes) and SECONDS "05". An unmatched format returns the empty string.
			string time_str = string.Empty;
			int hour    = (int)((time / (3600))); // ore
			int minutes = ((int)time % 3600) / 60; // minuti
			int seconds = ((int)time % 3600) % 60; // secondi
			
			switch(time_format) {
				case GameTimerComponentsInfo.TIME_FORMAT.HOURS:
					time_str = (hour).ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
					break;
				case GameTimerComponentsInfo.TIME_FORMAT.MINUTES:
					time_str = (minutes).ToString("00") + ":" + seconds.ToString("00");
					break;
				case GameTimerComponentsInfo.TIME_FORMAT.SECONDS:
					time_str = (seconds).ToString("00");
					break;
			}
			return time_str;
		}   
        
        /////////////////////////////////////////////// PRIVATE
        ///////////////////////////////////////////////
        private void Update()
        {
            UpdateComponentsTime();
        }
        
        private void UpdateComponentsTime()
        {
            // Callbacks run first, so on this tick they see component times before they advance.
            if (onTimeEvent != null)
                onTimeEvent();
            
            for (int i = 0; i < components.Count; ++i)
            {
                var component = components[i];
                if (component.IsEnable){
                    component.UpdateElapsedSecond();                    
                }
                
            }
        }
    }
}
