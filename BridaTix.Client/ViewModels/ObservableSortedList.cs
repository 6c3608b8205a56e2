using System;
using BridaTix.Common.Types;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// Observable list that keeps its items in CompareTo order: each added item goes after every
    /// item that does not sort after it, so equal items keep their arrival order.
    /// </summary>
    public class ObservableSortedList<T> : MTObservableCollection<T> where T : IComparable<T>
    {
        protected override void InsertItem(int index, T item)
        {
            index = Count;
            while (index > 0 && this[index - 1].CompareTo(item) > 0)
                index--;

            base.InsertItem(index, item);
        }
    }
}
