/*
 * WPF value converter that decides whether a logical element's second start delay can be edited:
 * the delay is locked when the element or any descendant holds an entry device with signal type K.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Services.Converters;

sealed class EnabledStartDelay2Converter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Non-element values and elements without a group count as enabled and are left unchanged.
        if (value is not LogicalElement item || item.Group == null)
        {
            return true;
        }

        // Return plus Expand yields the element itself followed by all its descendants; Any stops
        // at the first match.
        var enabled =
            !EnumerableEx
                .Return(item)
                .Expand(item => item.Children)
                .Where(item => item.Device is EntryDevice)
                .Any(item => (item.Device as EntryDevice)?.TypeSignal == EEntryTypeSignal.K);
        if (!enabled)
        {
            // Converting has a side effect: showing a locked field sets the group's second
            // start delay to zero.
            item.Group.StartDelay2 = 0;
        }

        return enabled;
    }

    /// <summary>
    /// One-way only: edits are never converted back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => null;

    /// <summary>
    /// Returning this lets XAML use the converter inline without declaring a resource.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
        => this;
}
