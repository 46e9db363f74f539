/*
 * Game calendar position made of a year and a week from 1 to 52, with conversion to and from an
 * absolute week count, ordering operators and week arithmetic. WeeksRange pairs two optional
 * weeks.
 */
using System;
using UnityEngine;

namespace FootballManagement
{
    [Serializable]
    public struct WeekOfYear : IComparable
    {
        public int year;
        public int week; // [1-52]

        public WeekOfYear(int year, int week)
        {
            // Folds week overflow into the year, so (1, 53) becomes (2, 1). Integer division and
            // remainder truncate toward zero, so week 0 stays week 0.
            this.year = year + (week - 1) / 52;
            this.week = (week - 1) % 52 + 1;
        }

        public int ToWeeks()
        {
            // Absolute week count. FromWeeks reverses it: 105 gives (2, 1), and 2·52 + 1 = 105.
            return year * 52 + week;
        }

        public static WeekOfYear FromWeeks(int weeks)
        {
            int year = (weeks - 1) / 52;
            weeks = (weeks - 1) % 52 + 1;
            return new WeekOfYear(year, weeks);
        }

        public override string ToString()
        {
            return "[Y " + year + " - W " + week + "]";
        }

        public override bool Equals(object w2)
        {
            if (w2 == null)
            {
                return false;
            }
            // Casts without a type check, so a non-null object of another type throws
            // InvalidCastException.
            return year == ((WeekOfYear)w2).year && week == ((WeekOfYear)w2).week;
        }

        public override int GetHashCode()
        {
            return (year.ToString() + "_" + week.ToString()).GetHashCode();
        }

        public static WeekOfYear Max(WeekOfYear w1, WeekOfYear w2)
        {
            if (w1 > w2)
            {
                return w1;
            }
            return w2;
        }

        public static WeekOfYear Min(WeekOfYear w1, WeekOfYear w2)
        {
            if (w1 < w2)
            {
                return w1;
            }
            return w2;
        }

        public int CompareTo(object obj)
        {
            WeekOfYear week2 = (WeekOfYear)obj;
            // Scaling the year by 100 keeps the order because weeks stay below 100. (3, 52)
            // against (4, 1) gives 352 − 401 < 0.
            return (year * 100 + week) - (week2.year * 100 + week2.week);
        }

        public static bool operator ==(WeekOfYear w1, WeekOfYear w2)
        {
            // Each argument is boxed separately, so ReferenceEquals is false and neither boxed
            // value is null. The result always comes from the field comparison.
            if (ReferenceEquals(w1, w2))
            {
                return true;
            }
            if ((object)w1 == null || (object)w2 == null)
            {
                return false;
            }
            return w1.year == w2.year && w1.week == w2.week;
        }

        public static bool operator !=(WeekOfYear w1, WeekOfYear w2)
        {
            return !(w1 == w2);
        }

        public static bool operator >(WeekOfYear w1, WeekOfYear w2)
        {
            return w1.year > w2.year || (w1.year == w2.year && w1.week > w2.week);
        }

        public static bool operator >=(WeekOfYear w1, WeekOfYear w2)
        {
            return w1.year > w2.year || (w1.year == w2.year && w1.week >= w2.week);
        }

        public static bool operator <(WeekOfYear w1, WeekOfYear w2)
        {
            return w1.year < w2.year || (w1.year == w2.year && w1.week < w2.week);
        }

        public static bool operator <=(WeekOfYear w1, WeekOfYear w2)
        {
            return w1.year < w2.year || (w1.year == w2.year && w1.week <= w2.week);
        }

        public static WeekOfYear operator +(WeekOfYear w, int mod)
        {
            int realWeek = w.week + mod;
            // Flooring handles negative shifts. Week 2 minus 3 gives realWeek −1, so incYear is −1
            // and the result is week 51 of the previous year. Week 50 plus 5 gives week 3 of the
            // next year.
            int incYear = Mathf.FloorToInt((realWeek - 1) / 52f);
            w.year += incYear;
            w.week = realWeek - incYear * 52;
            return w;
        }

        public static WeekOfYear operator -(WeekOfYear w, int mod)
        {
            return w + (-mod);
        }

        public static WeekOfYear operator +(WeekOfYear w1, WeekOfYear w2)
        {
            // Adds absolute counts, so year parts add too. (1, 10) + (0, 5) gives 62 + 5 = 67,
            // which becomes (1, 15).
            return FromWeeks(w1.ToWeeks() + w2.ToWeeks());
        }

        public static WeekOfYear operator -(WeekOfYear w1, WeekOfYear w2)
        {
            // (2, 5) − (1, 10) gives 109 − 62 = 47, which becomes (0, 47).
            return FromWeeks(w1.ToWeeks() - w2.ToWeeks());
        }
    }

    [Serializable]
    public struct WeeksRange
    {
        public WeekOfYear? firstWeek;
        public WeekOfYear? lastWeek;

        public override string ToString()
        {
            // A Nullable without a value prints as nothing, so an unset end leaves its side of the
            // arrow blank.
            return firstWeek.ToString() + " -> " + lastWeek.ToString();
        }
    }
}
