using TallaRen.Vesta.Configurator.Annotations;
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
	/// <summary>
	/// System color converter.
	/// </summary>
	internal sealed class ColorHelper : MarkupExtension, IValueConverter
	{
		/// <summary>
		/// Transparent color.
		/// </summary>
		private static System.Drawing.Color Transparent => System.Drawing.Color.Transparent;

		/// <summary>
		/// System color conversion.
		/// </summary>
		/// <param name="value">The value of the source binding.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">Converter parameter.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		[NotNull]
		public object Convert
		(
			object value, Type targetType,
			object? parameter, System.Globalization.CultureInfo culture
		) => (value is System.Drawing.Color color
			? new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B))
			: value switch
			{
				// LED indicator default color.
				bool ledDiodIndicatorColorOn when ledDiodIndicatorColorOn
					=> new SolidColorBrush(Color.FromArgb(255, 255, 0, 255)),
				// Empty LED indicator default color.
				bool ledDiodIndicatorColorOff when !ledDiodIndicatorColorOff
					=> new SolidColorBrush(Color.FromArgb(Transparent.A, Transparent.R, Transparent.G, Transparent.B)),
				// By default, napkin color white with transparency 0.
				_	=> new SolidColorBrush(Color.FromArgb(255, 255, 255, 255))
			});

		/// <summary>
		/// Back conversion.
		/// </summary>
		/// <param name="value">The value of the source binding.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">Converter parameter.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		public object ConvertBack(object value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => null!;

		/// <inheritdoc />
		[NotNull]
		public override object ProvideValue(IServiceProvider serviceProvider) => this;
	}
}
