/*
 * Picks a discount item category at random, weighted by fixed integer weights. The constructor
 * builds the weight table and fills a cumulative-sum array. GetItem narrows the table to the
 * categories the caller passes and rebuilds the sums into that same shared array. ExtractItem then
 * draws a number below the largest sum and maps the first bucket above it back to a category key
 * by its position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DiscountItemsProbability
{
    Dictionary<string, int> itemsProb;
    /// <summary>
    /// Sized to the full weight table and reused by GetItem, so a filtered table leaves trailing
    /// slots that CalcCumProb sets to zero.
    /// </summary>
    int[] cumulativeProb;
   
	public DiscountItemsProbability()
	{
	   itemsProb = new Dictionary<string, int>()
            {
                {"FootballShoes", 30}, {"ShinGuards", 10}, {"KinesioTaping",10},
				{"Medikit", 20}, {"PageStaffPersonalMentorContent", 5},
				{"PageStaffPersonalTrainerContent", 5}, {"PageStaffPersonalCoachContent", 5},
            };
        cumulativeProb = new int[itemsProb.Count];
        CalcCumProb(ref itemsProb, ref cumulativeProb);
        ValidateProb();
	}

    void ValidateProb()
    {
        int sumProb = 0;
        foreach (int prob in itemsProb.Values)
            sumProb += prob;
    }

    public string GetItem(List<string> filteredItems)
    {
        Dictionary<string, int> filterItemsProb = new Dictionary<string, int>();
        int totalCounter = 0;
        foreach (string itemKey in itemsProb.Keys)
        {
            if (!filteredItems.Contains(itemKey))
                totalCounter += itemsProb[itemKey];
            else
                filterItemsProb.Add(itemKey, itemsProb[itemKey]);
        }

        // CalcCumProb zeroes the whole array before writing sums, so trailing slots stay 0 and
        // cannot raise the maximum that ExtractItem uses.
        CalcCumProb(ref filterItemsProb, ref cumulativeProb);
        return ExtractItem(ref filterItemsProb, ref cumulativeProb);
    }

    /// <summary>
    /// Example: with FootballShoes 30 and Medikit 20 filtered, the array is [30,50,0,…] and the
    /// draw is 0–49 because the integer upper bound is exclusive. A draw of 35 first falls below
    /// slot 1, which maps to the second key, Medikit. An empty table yields string.Empty.
    /// </summary>
    private string ExtractItem(ref Dictionary<string, int> prob, ref int[] arr)
    {
        int maxVal = Mathf.Max(arr);
        int valToFind = UnityEngine.Random.Range(0, maxVal);
        int index = 0;
        int countIndex = 0;
        string selectedItem = string.Empty;

        for (int i = 0; i < arr.Length; i++)
        {
            if (valToFind < arr[i])
            {
                index = i;
                break;
            }
        }

        // Walks the same dictionary that built the sums, so position i here matches sum slot i.
        foreach (string item in prob.Keys)
        {
            if (index == countIndex)
            {
                selectedItem = item;
                break;
            }
            countIndex++;
        }

        return selectedItem;
    }

    /// <summary>
    /// prob must not have more entries than arr, or the write below overruns it.
    /// </summary>
    void CalcCumProb(ref Dictionary<string, int> prob, ref int[] arr)
    {
        int count = 0;
        int sumCum = 0;

        for (int i = 0; i < arr.Length; i++)
            arr[i] = 0;

        foreach (int prob_item in prob.Values)
        {
            sumCum += prob_item;
            arr[count] = sumCum;
            count++;
        }
    }

    /// <summary>
    /// Checks the full weight table, not the last filtered one.
    /// </summary>
    public bool HasItemToDiscount(string key)
    {
        return itemsProb.ContainsKey(key);
    }

    ~DiscountItemsProbability()
    {
        cumulativeProb = null;
        itemsProb.Clear();
        itemsProb = null;
    }
}
