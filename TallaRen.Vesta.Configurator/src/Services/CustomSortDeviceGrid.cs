/*
 * Supplies a custom comparison for grid sorting: address columns are ordered by the items' address
 * priority, and every other column first by the items' sort priority and then by the cell text.
 * Every result it sets is normalised to -1, 0 or 1.
 */
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Configurator.Annotations;
using DevExpress.Mvvm.Xpf;
using System;

namespace TallaRen.Vesta.Configurator.Services
{
    internal static class CustomSortDeviceGrid
    {
        private const string AddressField = @"Address";
        private const string AddressStringField = @"AddressString";

        public static void CustomSort([NotNull] NodeSortArgs e)
        {
            switch (e.FieldName)
            {
                // Both field names sort the same way; a missing AddressPriority counts as 0, so
                // null and 0 tie.
                case AddressField:
                case AddressStringField:
                {
                    var firstAddress = e.FirstItem as IAddress;
                    var secondAddress = e.SecondItem as IAddress;
                    // If either item does not implement IAddress, Result is left unset.
                    if (firstAddress is null || secondAddress is null)
                        return;

                    e.Result = IntCompare(firstAddress.AddressPriority ?? 0, secondAddress.AddressPriority ?? 0);
                    break;
                }
                default:
                {
                    // In this branch every item must implement ISortPriority, or the cast throws.
                    var firstCondition = ((ISortPriority)e.FirstItem!).Priority;
                    var secondCondition = ((ISortPriority)e.SecondItem!).Priority;

                    var firstValue = e.FirstValue is not null ? e.FirstValue.ToString() : string.Empty;
                    var secondValue = e.SecondValue is not null ? e.SecondValue.ToString() : string.Empty;

                    // Text only breaks ties. Priorities 2 and 5 give -1 whatever the text, while
                    // equal priorities compare the values ordinally and case-sensitively, so "B"
                    // sorts before "a".
                    e.Result = firstCondition == secondCondition ? StringCompare(firstValue!, secondValue!) : IntCompare(firstCondition, secondCondition);
                    break;
                }
            }
        }

        private static Int32 IntCompare(int firstValue, int secondValue)
        {
            if (firstValue == secondValue)
                return 0;
            return firstValue > secondValue ? 1 : -1;
        }

        private static Int32 StringCompare(string first, string second)
        {
            var result = String.Compare(first, second, StringComparison.Ordinal);
            if (result == 0)
                return 0;
            return result > 0 ? 1 : -1;
        }
    }
}
