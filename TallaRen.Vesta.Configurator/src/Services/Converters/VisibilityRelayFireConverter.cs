using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB.Entities;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
    /// <summary>
    /// Конвертер видимости входов по типу шлейфа
    /// </summary>
    internal sealed class VisibilityRelayFireConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        ///     Для раздела входы показываются, если их не больше 4;
        ///     для глобального раздела входы скрываются.
        /// </summary>
        /// <param name="value">LogicalElement</param>
        [NotNull]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no element or no loop, the inputs are hidden.
            if (value is not LogicalElement logElem || logElem.Ray is null)
            {
                return Visibility.Hidden;
            }

            switch (logElem.Ray.ERayType)
            {
                // Zones always show their inputs.
                case ERayType.Zone:
                    return Visibility.Visible;

                case ERayType.Partition:
                    // A partition with 5 or more children hides its inputs; with 4 or fewer it
                    // falls through to Visible.
                    if (logElem.Children.Count > 4)
                    {
                        return Visibility.Hidden;
                    }

                    break;

                case ERayType.GlobalPartition:
                    // A global partition always hides its inputs.
                    return Visibility.Hidden;
            }

            // Loop types not listed above show their inputs.
            return Visibility.Visible;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;

        /// <inheritdoc />
        [NotNull]
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
