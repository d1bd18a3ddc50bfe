using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace TallaRen.Vesta.Configurator.Services.Converters;

/// <summary>
/// Negates a bool both ways, so a box ticked for "hide" can stand on a flag that means "show".
/// </summary>
internal sealed class BooleanNegationConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo? culture) =>
        value is not true;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo? culture) =>
        value is not true;

    public override object ProvideValue(IServiceProvider serviceProvider) =>
        this;
}
