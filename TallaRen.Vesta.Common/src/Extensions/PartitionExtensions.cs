using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Vesta.Common.Extensions
{
    public static class PartitionExtensions
    {
        /// <summary>
        /// Splits the sequence, in order, into at most <paramref name="count"/> chunks of
        /// <paramref name="size"/> items; the last chunk may be shorter, and items beyond the last
        /// chunk are left out.
        /// </summary>
        public static IEnumerable<List<T>> Partition<T>(this IEnumerable<T> source, int size, int count)
        {
            if (size <= 0)
                yield break;

            var items = source.ToList();
            for (var index = 0; index < count && index * size < items.Count; index++)
                yield return items.Skip(index * size).Take(size).ToList();
        }
    }
}
