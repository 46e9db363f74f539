/*
 * String keys naming sound sets, grouped as ambience and action sounds, HUD and menu sounds, and
 * slot machine sounds. Each value is the string callers look up, so the value, not the constant
 * name, must match. Spelling and casing vary: hyphenated names, camelCase, a GK_ prefix and
 * PascalCase slot machine keys all appear, so copy values exactly.
 */
using System;
namespace StaticConf
{
    public static class AudioSetKeys
    {
        public static class Ambience
        {
            /// <summary>
            /// Crowd and reaction keys are plain lowercase, with pre-action, mid-good and mid-bad
            /// hyphenated.
            /// </summary>
            public const String Crowd               = "crowd";
            public const String PreAction           = "pre-action";
            public const String Reaction            = "reaction";
            public const String Good                = "good";
            public const String Bad                 = "bad";
            public const String MidGood             = "mid-good";
            public const String MidBad              = "mid-bad";
            public const String Header              = "header";
            /// <summary>
            /// Clash maps to playerClash; value and constant name differ here and for several keys
            /// below, such as PlayerStop and playerStopBall.
            /// </summary>
            public const String Clash               = "playerClash";
            public const String BallTap             = "ballTap";
            /// <summary>
            /// Goalkeeper keys use a GK_ prefix with an underscore and capitals, unlike the
            /// camelCase entries.
            /// </summary>
            public const String GoalKeeperRepel		= "GK_Repel";
            public const String GoalKeeperSave		= "GK_Save";
            public const String PlayerStop			= "playerStopBall";
            public const String Kick				= "kick";
            public const String Fall				= "fall";
            public const String Roll				= "roll";
            /// <summary>
            /// Ground-dependent keys end in _groundDependent and split ball events from player
            /// events.
            /// </summary>
            public const String BallGroundEvents	= "ballEvents_groundDependent";
            public const String PlayerGroundEvents	= "playerEvents_groundDependent";
            public const String GroundCollisions    = "groundCollisions";
        }

        public static class HUD
        {
            /// <summary>
            /// HUD keys are mostly camelCase: clicks and navigation come first, then money,
            /// consumables, speed, music, rewards, XP and energy bar sounds.
            /// </summary>
            public const String Click               = "click";
            public const String StrongClick         = "strongClick";
            public const String PlayClick           = "playClick";
            public const String BackClick           = "backClick";
            public const String StartClick          = "startClick";
            public const String NavBarClick         = "navBarClick";
            public const String MenuEnter           = "menuEnter";
            public const String MainMenuEnter       = "mainMenuEnter";
            /// <summary>
            /// SlideDx and SlideSx map to slideDX and slideSX, with uppercase final letters in the
            /// values.
            /// </summary>
            public const String SlideDx             = "slideDX";
            public const String SlideSx             = "slideSX";
            public const String PopupIn             = "popupIn";
            public const String PopupOut            = "popupOut";
            public const String MoneyButton         = "moneyButton";
            public const String MoneyShop           = "moneyShop";
            public const String MoneySpend          = "moneySpend";
            public const String MoneyGet            = "moneyGet";
            public const String SlideGrid           = "slideGrid";
            public const String RemoveCredit        = "removeCredit";
            public const String EnergyDrink         = "energyDrink";
            public const String IceSpray            = "iceSpray";
            public const String Horn                = "horn";
            /// <summary>
            /// CommSpeed and PlayerSpeed each have three keys numbered 1 to 3, the digit being part
            /// of the string.
            /// </summary>
            public const String CommSpeed1          = "commSpeed1";
            public const String CommSpeed2          = "commSpeed2";
            public const String CommSpeed3          = "commSpeed3";
            public const String PlayerSpeed1        = "playerSpeed1";
            public const String PlayerSpeed2        = "playerSpeed2";
            public const String PlayerSpeed3        = "playerSpeed3";
            public const String InGameMsg           = "inGameMsg";
            /// <summary>
            /// Music result keys for win, draw and lost, with _short variants only for win and
            /// lost.
            /// </summary>
            public const String MusicWin            = "musicWin";
            public const String MusicDraw           = "musicDraw";
            public const String MusicLost           = "musicLost";
            public const String MusicWinShort       = "musicWin_short";
            public const String MusicLostShort      = "musicLost_short";
            /// <summary>
            /// Five reward keys, reward1 to reward5; the digit is part of the string.
            /// </summary>
            public const String Reward1             = "reward1";
            public const String Reward2             = "reward2";
            public const String Reward3             = "reward3";
            public const String Reward4             = "reward4";
            public const String Reward5             = "reward5";
            /// <summary>
            /// XP keys add a digit to xpFull, while xpFull_levelUp joins with an underscore.
            /// </summary>
            public const String XPFull1             = "xpFull1";
            public const String XPFull2             = "xpFull2";
            public const String XPFull_LevelUp      = "xpFull_levelUp";
            public const String LevelUp             = "levelUp";
            /// <summary>
            /// Energy bar keys: one empty key and four numbered full keys, energyBarFull1 to
            /// energyBarFull4.
            /// </summary>
            public const String EnergyBarEmpty      = "energyBarEmpty";
            public const String EnergyBarFull1      = "energyBarFull1";
            public const String EnergyBarFull2      = "energyBarFull2";
            public const String EnergyBarFull3      = "energyBarFull3";
            public const String EnergyBarFull4      = "energyBarFull4";
            public const String CameraBroken        = "cameraBroken";
            /// <summary>
            /// A Single, 0.94, not a key; its name pairs it with the MenuEnter sound.
            /// </summary>
            public const Single MenuEnter_length    = 0.94f;
        }

        public static class SlotMachine
        {
            /// <summary>
            /// Slot machine keys are PascalCase, unlike the camelCase HUD keys, so values must be
            /// copied exactly.
            /// </summary>
            public const String ButtonPress         = "ButtonPress";
            public const String FreeGame            = "FreeGame";
            public const String LeverPull           = "LeverPull";
            public const String Lose                = "Lose";
            public const String ResetMachine        = "ResetMachine";
            public const String RollStop            = "RollStop";
            public const String Win                 = "Win";
        }
    }
}
