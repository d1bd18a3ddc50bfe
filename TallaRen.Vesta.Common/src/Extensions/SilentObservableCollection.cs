using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace TallaRen.Vesta.Common.Extensions
{
    /// <summary>
    /// Колекція, що сповіщає про свої зміни, та не видає подій про зміну кожного елемента
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class SilentObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Ініціалізує порожній екземпляр класу <see cref="SilentObservableCollection{T}" />
        /// </summary>
        public SilentObservableCollection() { }

        /// <summary>
        /// Ініціалізує екземпляр класу <see cref="SilentObservableCollection{T}" /> із елементів, скопійованих із вказаної колекції.
        /// </summary>
        /// <param name="collection">Колекція з якої потрібно копіювати елементи</param>
        public SilentObservableCollection(IEnumerable<T> collection) : base(collection) { }

        /// <summary>
        /// Видаляє перелік об'єктів
        /// </summary>
        /// <param name="enumerable">Перелік об'єктів для видалення</param>
        public void RemoveRange(IEnumerable<T> enumerable)
        {
            // Throws if a handler of an earlier change event is still running, so the collection
            // is not changed from inside its own notification.
            CheckReentrancy();
            foreach (var item in enumerable)
            {
                // Removes only the first match of each item; items not present are skipped without
                // error.
                Items.Remove(item);
            }
            // A single Reset is raised instead of per-item Remove events, so bound views refresh
            // once for the whole batch.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            // Count and the indexer are reported separately, as ObservableCollection does for its
            // own changes.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        }

        /// <summary>
        /// Додає перелік об'єктів
        /// </summary>
        /// <param name="enumerable">Перелік об'єктів для додавання</param>
        public void AddRange(IEnumerable<T> enumerable)
        {
            // Same reentrancy rule as RemoveRange.
            CheckReentrancy();
            // Index where the first new item lands, reported as the starting index of the Add
            // event.
            int startIndex = Count;
            var added = new List<T>(enumerable);
            foreach (T item in added)
            {
                Items.Add(item);
            }
            // The input is enumerated once, so the event reports the same items that were stored.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        }

        /// <summary>
        /// Чергує видалення та додавання елементів переліку
        /// </summary>
        /// <param name="enumerable">Перелік об'єктів для додавання</param>
        /// <param name="length">Максимальна кількість елементів колекції</param>
        public void FIFO(IEnumerable<T> enumerable, int length)
        {
            // Same reentrancy rule as RemoveRange.
            CheckReentrancy();
            foreach (var item in enumerable)
            {
                Items.Add(item);
            }
            // Drops the oldest items from the front until at most length remain. Example: 8 items
            // with length 5 leaves the last 5.
            while (Count > length)
            {
                // Removes by value, so a duplicate of an oldest item that sits further back may be
                // removed in its place.
                this.Take(Count - length).ToList().ForEach(item => Items.Remove(item));
            }
            // Reset is raised because both additions and removals happened in one batch.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        }
    }
}
