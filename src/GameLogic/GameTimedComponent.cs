/*
 * A countdown that registers itself with GameTimerHUB under its id as soon as it is built from a
 * GameTimerConfig. Each UpdateElapsedSecond call lowers the time by one, notifies the per-second
 * callback and any listeners, and fires the time-up callback when the time drops to -1. Save and
 * Load go to PlayerPrefs, to the empty JSON methods or to a no-op, depending on the save type. A
 * loaded value is passed to the load callback, which sets the time.
 */
using System;
using GameLogic;
using UnityEngine;

namespace GameLogic
{
    public class GameTimedComponent
    {
        private Action<GameTimerConfig.Info> onSecondUpdate;

        private Action<GameTimerConfig.Info> onTimeUp;

        private Action<GameTimerConfig.Info> onLoadFinished;
        /// <summary>
        /// action lenght is 1 second
        /// </summary>
        private event Action<float> onSecondUpdateEvent;

        private Action onSave;
        private Action onLoad;
        private float initTime;
        private float currentTime;
        /// <summary>
        /// Info is a struct, so this field is the component's own copy. CurrentTime keeps its
        /// CurrTime in step, and each callback receives a copy made at call time.
        /// </summary>
        private GameTimerConfig.Info info;
        private int id = -1;
        /// <summary>
        /// Gates only the config's per-second callback; listeners added through
        /// RegisterUpdateSecond are still notified.
        /// </summary>
        private bool receiveSecondsUpdate = true;

        private bool isEnable;
        private string SAVE_ID = string.Empty;

        private GameTimedComponent(GameTimerConfig config)
        {
            id = config.Id;
            initTime = config.InitTime;
            CurrentTime = initTime;
            SAVE_ID = config.Save_id;
            onTimeUp = config.OnTimeFinished;
            onSecondUpdate = config.OnSecondUpdate;
            onLoadFinished = config.OnLoadFinished;
            info = config.ComponentInfo;
            ConfigureSaveLoad(ref onSave , ref onLoad, config.Save_type);
            

            // Registration happens during construction, so Create alone makes the timer reachable
            // through the hub; Dealloc undoes it.
            Subscribe();
        }


        public static GameTimedComponent Create(GameTimerConfig config)
        {
            return new GameTimedComponent(config);
        }

        private void Subscribe()
        {
            GameTimerHUB.Instance.Subscribe(this, this.id);
        }

        private void UnSubscribe()
        {
            GameTimerHUB.Instance.UnSubscribe(this.id);
        }



        public int Id
        {
            get { return id; }
        }

        public bool ReceiveSecondsUpdate
        {
            set { receiveSecondsUpdate = value; }
        }

        public float InitTime
        {
            get { return initTime; }
            set { initTime = value; }
        }

        public void ResetInitTime()
        {
            this.CurrentTime = this.initTime;
        }

        public float CurrentTime
        {
            get { return currentTime; }
            set { currentTime = value; info.CurrTime = value; }
        }

        public bool IsEnable
        {
            get { return isEnable; }
            set { isEnable = value; }

        }

        public Action<GameTimerConfig.Info> OnTimeUp
        {
            set { onTimeUp = value; }
        }

        public void RegisterUpdateSecond(Action<float> callback)
        {
            onSecondUpdateEvent += callback;

        }

        public void UnregisterUpdateSecond( Action<float> callback)
        {
            onSecondUpdateEvent -= callback;

        }


        public void UpdateElapsedSecond()
        {
            this.CurrentTime--;
            if (onSecondUpdate != null && receiveSecondsUpdate)
            {
                onSecondUpdate(info);
            }

            if (onSecondUpdateEvent != null)
            {
                onSecondUpdateEvent(currentTime);
            }
            // The cast truncates toward zero, so time-up fires on the tick after 0 is reached. A
            // start of 3 ticks to 2, 1 and 0, then fires at -1. A fractional 0.5 becomes -0.5
            // (cast to 0) and fires one tick later at -1.5.
            if ((int)this.CurrentTime == -1)
            {
                this.NotifyTimeUp();
            }
        }



        private void NotifyTimeUp()
        {
            if (onTimeUp != null)
            {
                onTimeUp(info);
            }
        }

        /// <summary>
        /// set save and load command in the savetype stablished
        /// </summary>
        private void ConfigureSaveLoad(ref Action save, ref Action load, GameTimerComponentsInfo.SAVE_TYPE saveType)
        {
            switch (saveType)
            {
                case GameTimerComponentsInfo.SAVE_TYPE.PLAYER_PREF:
                    save = SavePlayerPref;
                    load = LoadPlayerPref;
                    break;
                case GameTimerComponentsInfo.SAVE_TYPE.JSON:
                    save = SaveJson;
                    load = LoadJson;
                    break;
                case GameTimerComponentsInfo.SAVE_TYPE.NONE:
                    // Components that are not persisted get the no-op Busy for both, so Save and
                    // Load can be called on any component.
                    save = load = Busy;
                    break;
            }
        }



        public void Save()
        {
            onSave();
        }

        private void SavePlayerPref()
        {
            PlayerPrefs.SetFloat(SAVE_ID, currentTime);
            // The timestamp goes under one shared key, so each PlayerPrefs save from any component
            // overwrites it; the load callbacks measure time away from it.
            PlayerPrefs.SetString("savedDate", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.Save();
        }


        public void Load()
        {
            onLoad();
        }

        private void LoadPlayerPref()
        {
            float value = 0;
            if (PlayerPrefs.HasKey(SAVE_ID))
            {
                value = PlayerPrefs.GetFloat(SAVE_ID);

                // The loaded value is not applied here. It is placed in Info.ValLoaded and the
                // callback decides the new time; when no saved key exists, nothing is called.
                if (onLoadFinished != null)
                {
                    info.ValLoaded = value;
                    onLoadFinished(info);
                }
            }
        }

        private void SaveJson()
        {
        }

        private void LoadJson()
        {
        }


        private void Busy()
        {
            // @REMARK - Used when comonent doesn't require save/load
        }


        public void Dealloc()
        {
            UnSubscribe();
        }
    }
}
