using System;
using UIAnimations;
using Utils;

namespace UIMenu {
    public enum MENU_STATE { READY, WAITING };

    // /!\ Use it everytime you can in the IAP code
    public enum IAPAutoOpen {
        Default,
        Money,
        Gold
    };

    // /!\ POPUP_TYPE enum should match with popupchanges.json file (see the file). NOT AUTOMATED
    public enum POPUP_TYPE {
        TYPE_MESSAGE_CHOISE, TYPE_MESSAGE_OK
    }

    public enum TrainingPageType {
        SKILLS_1,
        SKILLS_2,
        FEATS,
        /// <summary>
        /// DISABLED is last, so the three page types keep values 0 to 2.
        /// </summary>
        DISABLED
    }

    public enum TeamType {
        Club,
        National,
        Sponsor,
        Girlfriend
    }

    public enum TeamRelationType {
        Coach,
        Team,
        Fans,
        Sponsor
    }

    public enum MenuContentStateInfo {
        APPEAR, DISAPPEAR
    }

    public enum InGameTimerType {
        SINGLEDIGIT, DOUBLEDIGIT
    };

    /**
     *  Represents a mini-game that can be embedded in a Schema to either: train a skill,
     *  train a feat, or simulate a game
     */
    public interface MiniGame {
        /// <summary>
        /// Read after UpdateLogic, as the value changes on every update.
        /// </summary>
        float Result { get; }           // the result of the minigame computed in each Update()
        Action<bool> OnFinish { set; }  // pass an action that will be called when the mini-game has finished
        void CheckPoint();
        void Reset();                   // reset the mini-game in cases of failing the main context if the main mini-game (i.e. shoot), or returning to it
        void UpdateLogic();             // called to update the logic of the mini-game
        void SetParameters(object param); // set necessary parameters to configure current mini-game
    }
}
