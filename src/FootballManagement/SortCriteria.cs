/*
 * Sort criteria with Ranking as the zero default, and a sort direction numbered from 1.
 */
using UnityEngine;

namespace FootballManagement
{
    public enum SortCriteria
    {
        Ranking = 0,
        OuterToInner,
        Reverse
    }

    public enum SortOrder
    {
        Asc = 1,
        Desc
    }
}
