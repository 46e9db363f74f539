/*
 * Read-only bundle of one countdown's settings: id, PlayerPrefs key, starting time in seconds,
 * save type, the time-up, per-second and load callbacks, and the Info value passed to them. The
 * shorter constructors pass null for the callbacks they leave out, so a component built from them
 * has no per-second or load handling.
 */
using System;
using GameLogic;

public class GameTimerConfig
{
    /// <summary>
    /// Per-timer values passed to every callback: the timer's id, the value read from storage and
    /// the current time.
    /// </summary>
    public struct Info
    {
        int id;
        float valLoaded;
        float currTime;

        public Info(int nId, float nValLoaded)
        {
            id = nId;
            valLoaded = nValLoaded;
            currTime = nValLoaded;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public float ValLoaded
        {
            set { valLoaded = value; }
            get { return valLoaded; }
        }

        public float CurrTime
        {
            set { currTime = value; }
            get { return currTime; }
        }
    }

    int id;
    string save_id;
    float initTime;
    GameTimerComponentsInfo.SAVE_TYPE save_type;
    Action<GameTimerConfig.Info> onTimeFinished;
    Action<GameTimerConfig.Info> onSecondUpdate;
    Action<GameTimerConfig.Info> onLoadFinished;
    GameTimerConfig.Info componentInfo;
    /// <summary>
    /// Used for timers that only need a time-up callback, such as the shop item countdowns.
    /// </summary>
    public GameTimerConfig(int nId, string nSave_id, float nInitTime, Action<GameTimerConfig.Info> nOnTimeFinished, GameTimerComponentsInfo.SAVE_TYPE nSaveType)
        : this(nId, nSave_id, nInitTime, nOnTimeFinished, null, null, nSaveType)
    { }

    public GameTimerConfig(int nId, string nSave_id, float nInitTime, Action<GameTimerConfig.Info> nOnTimeFinished, Action<GameTimerConfig.Info> nOnSecondUpdate, GameTimerComponentsInfo.SAVE_TYPE nSaveType)
        : this(nId, nSave_id, nInitTime, nOnTimeFinished, nOnSecondUpdate, null, nSaveType)
    { }

    public GameTimerConfig(int nId, string nSave_id, float nInitTime, Action<GameTimerConfig.Info> nOnTimeFinished, Action<GameTimerConfig.Info> nOnSecondUpdate, Action<GameTimerConfig.Info> nOnLoadFinished, GameTimerComponentsInfo.SAVE_TYPE nSaveType)
    {
        id = nId;
        save_id = nSave_id;
        initTime = nInitTime;
        save_type = nSaveType;
        onTimeFinished = nOnTimeFinished;
        onSecondUpdate = nOnSecondUpdate;
        onLoadFinished = nOnLoadFinished;
        // Info starts with a loaded value and current time of 0; GameTimedComponent then sets its
        // current time to InitTime.
        componentInfo = new GameTimerConfig.Info(nId, 0);
    }


    public int Id
    {
        get { return id; }
    }
    public string Save_id
    {
        get { return save_id; }
    }
    public float InitTime
    {
        get { return initTime; }
    }
    public GameTimerComponentsInfo.SAVE_TYPE Save_type
    {
        get { return save_type; }
    }
    public Action<GameTimerConfig.Info> OnTimeFinished
    {
        get { return onTimeFinished; }
    }
    public Action<GameTimerConfig.Info> OnSecondUpdate
    {
        get { return onSecondUpdate; }
    }
    public Action<GameTimerConfig.Info> OnLoadFinished
    {
        get { return onLoadFinished; }
    }

    public GameTimerConfig.Info ComponentInfo
    {
        // Info is a struct, so each read returns a separate copy, and changes to that copy do not
        // reach this config.
        get { return componentInfo; }
    }


    ~GameTimerConfig()
    {
        save_id = null;
        onTimeFinished = null;
        onSecondUpdate = null;
        onLoadFinished = null;
    }
}
