/*
 * Extension methods for reading the smallest and largest entries of a SortedDictionary and for
 * removing entries by value. They walk enumerators directly: the first entry is the first one an
 * enumerator yields, and the last is found by walking every key. FirstValue, Last and LastValue
 * then look the key back up through the indexer.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SortedDictionaryExtension 
{

    public static TKey FirstKey<TKey, TValue>(this SortedDictionary<TKey, TValue> dic)
    {
        // Keys come out in the comparer's order, so a single MoveNext yields the smallest key.
        SortedDictionary<TKey, TValue>.KeyCollection.Enumerator e = dic.Keys.GetEnumerator();
        e.MoveNext();
        TKey first = e.Current;
        e.Dispose(); // Release the enumerator
        return first;
    }

    public static TValue FirstValue<TKey, TValue>(this SortedDictionary<TKey, TValue> dic)
    {
        TKey first = dic.FirstKey<TKey, TValue>();
        return dic[first];
    }

    public static void Remove<TKey, TValue>(this SortedDictionary<TKey, TValue> dic, TValue value)
    {
        // Keys are gathered first and removed after the walk, because the dictionary cannot be
        // changed while it is being enumerated.
        List<TKey> removeKeys = new List<TKey>();
        SortedDictionary<TKey, TValue>.Enumerator e = dic.GetEnumerator();
        while (e.MoveNext())
        {
            // Entries are matched with Equals on the stored value, so every entry holding an equal
            // value is removed, not just the first.
            if (e.Current.Value.Equals(value))
            {
                removeKeys.Add(e.Current.Key);
            }
        }
        e.Dispose();
        for (int i = 0; i < removeKeys.Count; i++)
        {
            dic.Remove(removeKeys[i]);
        }
    }

    public static KeyValuePair<TKey, TValue> First<TKey, TValue>(this SortedDictionary<TKey, TValue> dic)
    {
        SortedDictionary<TKey, TValue>.Enumerator e = dic.GetEnumerator();
        e.MoveNext();
        KeyValuePair<TKey, TValue> first = e.Current;
        e.Dispose();
        return first;
    }

    public static KeyValuePair<TKey, TValue> Last<TKey, TValue>(this SortedDictionary<TKey, TValue> dic)
    {
        // This costs a full walk of the keys plus a lookup, linear in the count, unlike First.
        TKey k = dic.LastKey<TKey, TValue>();
        return new KeyValuePair<TKey, TValue>(k, dic[k]);
    }

    public static TKey LastKey<TKey, TValue>(this SortedDictionary<TKey, TValue> dic)
    {
        SortedDictionary<TKey, TValue>.KeyCollection.Enumerator e = dic.Keys.GetEnumerator();
        TKey last = e.Current;
        // Each MoveNext advances one key, so after the loop last holds the largest key.
        while (e.MoveNext())
        {
            last = e.Current;
        }
        e.Dispose(); // Release the enumerator
        return last;
    }


    public static TValue LastValue<TKey, TValue>(this SortedDictionary<TKey, TValue> dic)
    {
        TKey k = dic.LastKey<TKey, TValue>();
        return dic[k];
    }
}
