using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace TallaRen.Vesta.Configurator.Services.Converters;

// Адаптация размера рабочей области платы к размеру
// основного окна за вычетом левой и правой границ.
/// <summary>
/// Adaptation of the size of the work area of the board to the size
/// of the main window minus the left and right borders.
/// </summary>
internal sealed class CardWidthConverter : MarkupExtension, IValueConverter
{
	#region Methods

	/// <summary>
	/// Value conversion.
	/// </summary>
	/// <param name="value">The value of the source binding.</param>
	/// <param name="targetType">The type of the binding target property.</param>
	/// <param name="parameter">Converter parameter.</param>
	/// <param name="culture">The culture to use in the converter.</param>
	public object Convert(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
	{
		// Only double widths are adjusted; any other value passes through unchanged.
		if (value is double number)
		{
			const int borderSize = 10;
			// Example: a window width of 800 gives a board area of 790.
			return number - borderSize;
		}
		return value;
	}

	/// <summary>
	/// Convert back.
	/// </summary>
	/// <param name="value">The value of the source binding.</param>
	/// <param name="targetType">The type of the binding target property.</param>
	/// <param name="parameter">Converter parameter.</param>
	/// <param name="culture">The culture to use in the converter.</param>
	public object ConvertBack(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => value;

	/// <summary>
	/// The object value that is set on the binding target property.
	/// </summary>
	/// <param name="serviceProvider">An object that can provide services for the markup extension.</param>
	/// <returns>The object value that is set on the binding target property.</returns>
	public override object ProvideValue(IServiceProvider serviceProvider) => this;

	#endregion
}
