using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Vesta.DB.Entities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Models;

namespace TallaRen.Vesta.Configurator.Services.Converters;

/// <summary>
/// Drag-and-drop ray converter.
/// </summary>
internal sealed class DragElementRayConverter : MarkupExtension, IMultiValueConverter
{
	#region Methods

	/// <summary>
	/// Conversion.
	/// </summary>
	/// <param name="values">The tooltip values.</param>
	/// <param name="targetType">The type of the binding target property.</param>
	/// <param name="parameter">Converter parameter.</param>
	/// <param name="culture">The culture to use in the converter.</param>
	[CanBeNull]
	public object? Convert
	(
		[NotNull] object[] values, Type targetType,
		object? parameter, CultureInfo culture
	)
	{
		// Until every binding has resolved, null is returned so no tooltip is built.
		if (values.Any(val => val == DependencyProperty.UnsetValue))
			return null;

		var dragInfos = new List<DragInfos>();
		// The bindings are expected in a fixed order: dragged items, target, then view model.
		var vm = values[2] as ZonesViewModel;

		if (values[0] is object[] objects)
		{
			objects.ToList().ForEach(obj =>
			{
				// Without a ZonesViewModel a null entry is still added, so each dragged object
				// maps to one list item.
				var dragInfo = vm?.SetTooltipInfo(values, obj);
				dragInfos.Add(dragInfo!);
			});
		}
		return dragInfos;
	}
	
	// Mock implementation for satisfying the interface.
	/// <inheritdoc />
	[NotNull]
	public object?[] ConvertBack(object value, Type[] targetTypes, object? parameter, CultureInfo culture) => Array.Empty<object>();

	/// <inheritdoc />
	[NotNull]
	public override object ProvideValue(IServiceProvider serviceProvider) => this;

	#endregion
}
