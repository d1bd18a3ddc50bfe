/*
 * Turns a logical element into a flag. The result is true for anything that is not a grouped
 * element. Otherwise it is true only when no device under the element's Timers child group is an
 * exit device with a sound signal.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.Entities;

using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace TallaRen.Vesta.Configurator.Services.Converters;

internal sealed class ReadOnlyStartDoneConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo? culture)
    {
        if (value is not LogicalElement logicalElement || logicalElement.Group is null)
        {
            return true;
        }

        var startDoneGroup = logicalElement.Children.FirstOrDefault(item => item.GroupDevice == EGroupDevice.Timers);

        // With no Timers child, the null-conditional makes the result null rather than a bool. An
        // empty Timers group gives true, because All over no items is true.
        return startDoneGroup?.Children.All(item => item.Device switch
        {
            ExitDevice { Signal: EExitTypeSignal.Sound } => false,
            _ => true
        });
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo? culture) =>
        null;

    /// <summary>
    /// Returns this same instance, so the extension is not copied per use.
    /// </summary>
    [Annotations.NotNull]
    public override object ProvideValue(IServiceProvider serviceProvider) =>
        this;
}
