/*
 * Keeps a collection sorted ascending as items are added, and silently drops null items and items
 * whose text is blank.
 */
using System;
using System.Collections.ObjectModel;

namespace PriraVik.Rating.BusinessObjects.Controls
{
    public class SortedObservableCollection<T> : ObservableCollection<T>
        where T : IComparable
    {
        protected override void InsertItem(int index, T item)
        {
            if (item != null && !string.IsNullOrWhiteSpace(item.ToString()))
            {

                for (int i = 0; i < Count; i++)
                {
                    // The requested index is ignored: the item goes before the first element not
                    // less than it, so adding 5 to [3, 5] places it at index 1.
                    if (Math.Sign(this[i].CompareTo(item)) >= 0)
                    {
                        base.InsertItem(i, item);
                        return;
                    }
                }
                base.InsertItem(Count, item);
            }


        }
    }
}
