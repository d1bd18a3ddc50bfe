using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Configurator.Annotations;

namespace TallaRen.Vesta.Configurator.Services.Converters
{
	/// <summary>
	/// A converter that checks an element for a blocked status.
	/// </summary>
	[ValueConversion(typeof(ObservableCollection<LogicalElement>), typeof(bool))]
	internal sealed class BlockedElementConverter : MarkupExtension, IValueConverter
	{
		/// <inheritdoc />
		public override object ProvideValue(IServiceProvider serviceProvider)
			=> this;

		/// <summary>
		/// Value conversion.
		/// </summary>
		/// <param name="value">The value of the source binding.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">Converter parameter.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		public object? Convert(object value, Type targetType, object? parameter, CultureInfo culture)
		{
			var logicalElements = value as ObservableCollection<LogicalElement>;

			// An element counts as blocked when any part of it is switched off or blocked; a null
			// or non-collection value gives false.
			return logicalElements is not null && logicalElements.Any(item =>
				item.Device?.State == false ||	// The device is turned off.
				item.Ray?.Blocked == EStateBlocked.On ||
				item.Group?.Blocked == EStateBlocked.On);
		}

		// Mock implementation for satisfying the interface.
		/// <inheritdoc />
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null!;
	}
}
