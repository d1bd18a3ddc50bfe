using System;
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each element, in order.
        /// </summary>
        public static void ForEachM<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Runs the action on each element with its position, counted from 0.
        /// </summary>
        public static void ForEachM<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            int index = 0;
            foreach (T item in source)
            {
                action(item, index++);
            }
        }
    }
}
