/*
 * Four quest difficulty levels, numbered 0 (EASY) through 3 (VERY_HARD).
 */
#define ONLY_STATIC_TYPES
using UnityEngine;
using UIMenu;

namespace TicketQuest {
    public enum QUEST_DIFFICULTY {
        EASY = 0,
        MEDIUM = 1,
        HARD = 2,
        VERY_HARD = 3
    };

}
