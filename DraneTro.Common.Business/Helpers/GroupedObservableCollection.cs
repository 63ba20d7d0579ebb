/*
 * Wraps a LINQ grouping as an observable collection that keeps the group's key, so a grouped list
 * can be bound and still changed.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace DraneTro.Common.Business.Helpers
{
    public class GroupedObservableCollection<TKey, TElement> : ObservableCollection<TElement>, IGrouping<TKey, TElement>
    {
        public TKey Key { get; }

        public GroupedObservableCollection(IGrouping<TKey, TElement> group) : base(group)
        {
            Key = group.Key;
        }
    }
}
