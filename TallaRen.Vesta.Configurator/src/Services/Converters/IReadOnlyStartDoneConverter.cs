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
    ///     Параметр только для чтения "Вход только для окончания взятия/снятия группой пейджинга "Старт".
    /// </summary>
    internal sealed class IReadOnlyStartDoneConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        ///     Вход -> Параметр только для чтения
        ///     Проверяем RPU, если все или ноль то все readonly
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing element or one with no group always counts as read-only.
            var logElem = value as LogicalElement;
            if (logElem is null || logElem.Group is null)
            {
                return true;
            }
            // Only the first child marked as RPU is checked; any further RPU children are ignored.
            var rpu = logElem.Children.FirstOrDefault(item => item.GroupDevice == Common.Enums.EGroupDevice.Rpu);
            // True (read-only) when no RPU output is set to the "Start" done signal, including
            // when the RPU has no children, since All is true on an empty set. With no RPU child
            // the result is null, not a bool.
            return rpu?.Children.All(item => item.Device is not ExitDevice exitDevice
                || exitDevice.Signal != Common.Enums.EExitTypeSignal.EntryStartDone);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;

        /// <inheritdoc />
        [NotNull]
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
