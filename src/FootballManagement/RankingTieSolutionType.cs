/*
 * Named strategies for ordering tie-break steps, numbered from 1, ending with a Custom option.
 */
using UnityEngine;

namespace FootballManagement
{
    public enum RankingTieSolutionType
    {
        Avulsa = 1,
        DirectFirst,
        GlobalFirst,
        OnlyGlobal,
        OnlyDirect,
        Custom
    }
}
