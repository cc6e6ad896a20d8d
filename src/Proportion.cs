/*
 * Weighted random picker. AddItem stores running totals, so weights 2, 3, 5 become 2, 5, 10.
 * Select draws a value in [0, last total) and returns the first item whose total exceeds it.
 */
using System;
using System.Collections.Generic;

public sealed class Proportion
{
    private class Item
    {
        public string id;
        public int weight;
    };

    

    private readonly List<Item> items = new List<Item>();

    // One generator for every pick, so picks made close together still differ.
    private static readonly Random generator = new Random();


    public Proportion()
    {
            
    }

    public void AddItem(string id, int weight)
    {
        if (items.Count > 0)
            weight += items[items.Count - 1].weight;

        items.Add(new Item
        {
            id = id,
            weight = weight
        });
    }

    public string Select()
    {
        string selectedId = string.Empty;
        if (items.Count > 0)
        {
            // With totals 2, 5, 10, a draw of 4 picks the second item. With no items, Select
            // returns string.Empty.
            var randomValue = generator.Next(0, items[items.Count - 1].weight);
            for (int i = 0, imax = items.Count; i < imax; ++i)
                if (randomValue < items[i].weight)
                {
                    selectedId = items[i].id;
                    break;
                }
        }

        return selectedId;
    }
}
