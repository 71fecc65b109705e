/*
 * Returns the items of one list that are missing from another, keeping their order and any
 * duplicates. For wanted [A, B, C] and search [B], the result is [A, C].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Desktop.LargeBatch.Models;

namespace PriraVik.Desktop.LargeBatch
{
    public static class Converters
    {

        public static List<SALMReference> FindUnmatchedItems(List<SALMReference> ItemsWanted, List<SALMReference> ItemsSearch)
        {
            List<SALMReference> SearchResults = new List<SALMReference>();
            for (int x = 0; x <= ItemsWanted.Count - 1; x++)
            {
                // List.Contains uses the type's Equals, so items match by reference unless
                // SALMReference overrides it, and each check scans the whole search list.
                if (!ItemsSearch.Contains(ItemsWanted[x]))
                {
                    SearchResults.Add(ItemsWanted[x]);
                }
            }
            return SearchResults;
        }
    }
}
