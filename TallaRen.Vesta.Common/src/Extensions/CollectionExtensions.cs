using System.Collections.Generic;

namespace TallaRen.Vesta.Common.Extensions
{
    /// <summary>
    /// AddRange for collections that have none of their own (ObservableCollection, IList).
    /// </summary>
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
