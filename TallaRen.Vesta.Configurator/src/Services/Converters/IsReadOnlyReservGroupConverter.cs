/*
 * Binding converter that decides whether a logical element's reserve-group zone parameter is
 * read-only. It returns true unless the element's Rpu child contains an entry device whose
 * TypeSignal is SignalReservGroup.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
    /// <summary>
    ///     Параметр "Зона резервной группы"
    /// </summary>
    internal sealed class IsReadOnlyReservGroupConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        ///     Является ли входы: Зона резервной группы - IsReadOnly
        /// </summary>
        /// <param name="value">Вход</param>
        /// <param name="targetType">Зона резервной группы</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var logElem = value as LogicalElement;
            // A value that is not a LogicalElement, or an element with no group, is always
            // read-only.
            if (logElem is null || logElem.Group is null)
            {
                //IsReadOnly = 1 - трые
                return true;
            }
            // Only the first Rpu child is inspected. With none, the converter returns null rather
            // than a bool. An Rpu with no children yields true, because All is true on an empty
            // list.
            var rpu = logElem.Children.FirstOrDefault(item => item.GroupDevice == Common.Enums.EGroupDevice.Rpu);

            //IsReadOnly = 1 - трые
            return rpu?.Children.All(item => item.Device is not EntryDevice entryDevice
                                             || entryDevice.TypeSignal != Common.Enums.EEntryTypeSignal.SignalReservGroup);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;

        /// <inheritdoc />
        [NotNull]
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
