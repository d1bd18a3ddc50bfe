/*
 * Prints a label sheet for a display unit. Each model class turns its leds, keys or sections,
 * ordered by address, into columns of (text, brush) cells and hands them to KeyboardPrint.Print.
 * Print builds a horizontal row of vertical stacks of fixed-size bordered text cells, asks the
 * user for a printer and prints that visual under the device name. Led text takes its colour from
 * the led mode unless black-only printing is requested.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Vesta.DB.Entities;
using Keyboard = TallaRen.Vesta.Vesta.DB.Entities.Keyboard;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Prints the label insert of a display unit: the descriptions of its indicators, keys and
/// sections in the columns of the unit's front panel.
/// </summary>
internal static class KeyboardPrint
{
    /// <summary>
    /// Fixed cell size in device-independent units; text longer than a cell is cut with an ellipsis
    /// rather than wrapped, so a column of n cells is always n times 24 high.
    /// </summary>
    private const double CellWidth = 180;
    private const double CellHeight = 24;

    /// <summary>
    /// Lays out the columns as bordered cells and sends them to the printer the user picks.
    /// </summary>
    internal static void Print(string title, IEnumerable<IEnumerable<(string Text, Brush Color)>> columns, bool isBlack)
    {
        var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(40) };
        foreach (var column in columns)
        {
            var stack = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(0, 0, 10, 0) };
            foreach (var (text, color) in column)
            {
                stack.Children.Add(new Border
                {
                    BorderBrush = Brushes.Black,
                    BorderThickness = new Thickness(0.5),
                    Width = CellWidth,
                    Height = CellHeight,
                    Child = new TextBlock
                    {
                        Text = text ?? string.Empty,
                        Foreground = isBlack ? Brushes.Black : color,
                        VerticalAlignment = VerticalAlignment.Center,
                        Margin = new Thickness(4, 0, 4, 0),
                        TextTrimming = TextTrimming.CharacterEllipsis
                    }
                });
            }

            panel.Children.Add(stack);
        }

        var dialog = new PrintDialog();
        // If the dialog is closed without confirming, nothing is printed, although the visual has
        // already been built.
        if (dialog.ShowDialog() != true)
            return;

        // The panel is never shown on screen, so it gets an explicit measure and arrange pass
        // here; without a layout pass it would have no size when PrintVisual renders it.
        panel.Measure(new Size(dialog.PrintableAreaWidth, dialog.PrintableAreaHeight));
        panel.Arrange(new Rect(panel.DesiredSize));
        dialog.PrintVisual(panel, title);
    }

    /// <summary>
    /// A null element gives null text, which Print turns into an empty cell; the colour defaults to
    /// black.
    /// </summary>
    internal static (string Text, Brush Color) Cell(IDescribed element, Brush color = null) =>
        (element?.Description, color ?? Brushes.Black);

    /// <summary>
    /// Red for the fire and alarm modes, green for the inactive-device mode, dark orange for the
    /// fault modes, and black for any other mode.
    /// </summary>
    internal static Brush LedColor(Led led) => led.Mode switch
    {
        ELedMode.ActiveDeviceRed or ELedMode.FireAny or ELedMode.FireZone or ELedMode.AlarmDevice => Brushes.Red,
        ELedMode.NotActiveDeviceGreen => Brushes.Green,
        ELedMode.BadAny or ELedMode.BadNetDevice => Brushes.DarkOrange,
        _ => Brushes.Black
    };

    /// <summary>
    /// Groups items by index divided by rows: with rows 16, items 0 to 15 form the first column and
    /// 16 to 31 the second; a final partial group becomes a shorter column.
    /// </summary>
    internal static IEnumerable<IEnumerable<T>> Columns<T>(IEnumerable<T> items, int rows) =>
        items.Select((item, index) => (item, index))
            .GroupBy(pair => pair.index / rows, pair => pair.item);
}

/// <summary>
/// D-64: 64 indicators in four columns of 16.
/// </summary>
internal static class D64
{
    public static void PrintKeyboard(Keyboard keyboard, bool isBlack) =>
        KeyboardPrint.Print(keyboard.Device.Name,
            KeyboardPrint.Columns(keyboard.Leds.OrderBy(led => led.Address)
                .Select(led => KeyboardPrint.Cell(led, KeyboardPrint.LedColor(led))), 16), isBlack);
}

/// <summary>
/// DC-3232: 32 indicators each beside its key, in four columns of 8.
/// </summary>
internal static class DC3232
{
    public static void PrintKeyboard(Keyboard keyboard, bool isBlack)
    {
        var keys = keyboard.Keys.OrderBy(key => key.Address).ToList();
        var rows = keyboard.Leds.OrderBy(led => led.Address).Select((led, index) =>
        {
            // The led's own description wins; an empty one borrows the description of the key at
            // the same position in address order, so the third led with no text prints the third
            // key's text. Leds beyond the number of keys keep their own text, even if empty.
            var text = !string.IsNullOrEmpty(led.Description) || index >= keys.Count ? led.Description : keys[index].Description;
            return (text, KeyboardPrint.LedColor(led));
        });
        KeyboardPrint.Print(keyboard.Device.Name, KeyboardPrint.Columns(rows, 8), isBlack);
    }
}

/// <summary>
/// DC-WF: the sections in one column, the indicators and keys in the next.
/// </summary>
internal static class DCWF
{
    /// <summary>
    /// Two columns of any length with no splitting by row count, so a long list of leds and keys
    /// gives one tall second column.
    /// </summary>
    public static void PrintKeyboard(Keyboard keyboard, bool isBlack) =>
        KeyboardPrint.Print(keyboard.Device.Name, new[]
        {
            keyboard.Sections.OrderBy(section => section.Address).Select(section => KeyboardPrint.Cell(section)),
            keyboard.Leds.OrderBy(led => led.Address).Select(led => KeyboardPrint.Cell(led, KeyboardPrint.LedColor(led)))
                .Concat(keyboard.Keys.OrderBy(key => key.Address).Select(key => KeyboardPrint.Cell(key)))
        }, isBlack);
}

/// <summary>
/// DC-F: the sections in one column.
/// </summary>
internal static class DCF
{
    public static void PrintKeyboard(Keyboard keyboard, bool isBlack) =>
        KeyboardPrint.Print(keyboard.Device.Name, new[]
        {
            keyboard.Sections.OrderBy(section => section.Address).Select(section => KeyboardPrint.Cell(section))
        }, isBlack);
}
