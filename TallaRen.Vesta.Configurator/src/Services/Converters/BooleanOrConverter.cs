/*
 * Multi-binding converter that yields true when at least one bound value is boolean true,
 * optionally negated, and can be written directly in XAML as a markup extension.
 */
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace TallaRen.Vesta.Configurator.Services.Converters;

internal sealed class BooleanOrConverter : MarkupExtension, IMultiValueConverter
{
    /// <summary>
    /// Only values that are exactly a boxed true count, so null and non-bool values count as false.
    /// Inverse is XORed in: for {false, null, true} with Inverse set, the result is true ^ true =
    /// false.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo? culture) =>
        values.Any(value => value is true) ^ Inverse;

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo? culture) =>
        throw new NotSupportedException();

    public bool Inverse { get; set; }

    /// <summary>
    /// Each XAML use gets a new converter that carries over the Inverse value set in markup.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider) =>
        new BooleanOrConverter { Inverse = Inverse };
}
