/*
 * Binding converter that builds the list of loop algorithms offered for a logical element's ray. A
 * missing element or ray gives null, a partition gets Ev3 alone, and any other ray gets either
 * every EAlgorithm value or just Ev1 and Ev3, depending on its child devices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
    /// <summary>
    ///     Алгоритмы шлейфа.
    /// </summary>
    internal sealed class RayAlgorithmConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Список доступных алгоритмов шлейфа
        /// </summary>
        /// <param name="value">LogicalElement</param>
        /// <returns>Ev1, Ev2, Ev3</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var logElem = value as LogicalElement;
            if (logElem is null)
            {
                return null;
            }
            var ray = logElem.Ray;
            if (ray is null)
            {
                return null;
            }
            // A partition offers only Ev3, whatever devices it holds.
            if (ray.ERayType == ERayType.Partition)
            {
                return new List<EAlgorithm> { EAlgorithm.Ev3 };
            }

            // Any child whose device type has IsNeedCheckDeviceInRayB set narrows the list to Ev1
            // and Ev3. Children without a Device compare as not true and do not count. With no
            // such child, all enum values are returned in ascending value order.
            return !logElem.Children.Any(item => item.Device?.DeviceType.IsNeedCheckDeviceInRayB == true)
                ? Enum.GetValues<EAlgorithm>().ToList()
                : new List<EAlgorithm> { EAlgorithm.Ev1, EAlgorithm.Ev3 };
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
