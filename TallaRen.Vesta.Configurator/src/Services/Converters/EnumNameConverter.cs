using TallaRen.Vesta.Common.Enums.Extension;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Configurator.Annotations;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
	/// <summary>
	/// Converter of the value of an enumeration type attribute (Display) to a string.
	/// </summary>
	internal sealed class EnumNameConverter : MarkupExtension, IValueConverter
	{
		/// <summary>
		/// Conversion.
		/// </summary>
		/// <param name="value">The value of the source binding.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">Converter parameter.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		public object? Convert(object value, Type targetType, object? parameter, CultureInfo culture) => value.GetDisplayValue();

		// Mock implementation for satisfying the interface.
		/// <inheritdoc />
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null!;

		/// <inheritdoc />
		[NotNull]
		public override object ProvideValue(IServiceProvider serviceProvider) => this;
	}
}
