/*
 * Binding converter that maps a DevExpress ErrorInfo to a relative SVG icon path chosen by its
 * ErrorType.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Configurator.Annotations;
using DevExpress.XtraEditors.DXErrorProvider;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
    /// <summary>
    /// Конвертер типа ошибка в путь иконки
    /// </summary>
    internal sealed class TypeErrorToIconPathConverter : MarkupExtension, IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than an ErrorInfo, including null, returns the boolean false rather
            // than a path.
            if (value is not ErrorInfo errorInfo)
            {
                return false;
            }

            // Critical and User1 share the circled error icon, Warning gets the circled warning
            // icon, and any other error type maps to an empty string.
            return errorInfo.ErrorType switch
            {
                ErrorType.Critical => "../../Resources/ErrorCircled.svg",
                ErrorType.User1 => "../../Resources/ErrorCircled.svg",
                ErrorType.Warning => "../../Resources/WarningCircled.svg",
                _ => "",
            };
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;

        /// <inheritdoc />
        [NotNull]
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
