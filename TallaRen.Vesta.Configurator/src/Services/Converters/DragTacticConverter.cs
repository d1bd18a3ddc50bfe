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
/// Drag-and-drop tactic converter.
/// </summary>
internal sealed class DragTacticConverter : MarkupExtension, IMultiValueConverter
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
		// Any unresolved binding makes the whole result null.
		if (values.Any(val => val == DependencyProperty.UnsetValue))
			return null;

		var dragInfos = new List<DragInfos>();
		var vm = values[2] as TacticViewModel;

		if (values[0] is object[] objects)
		{
			objects.ToList().ForEach(obj =>
			{
				// Only LogicalElement items get an entry; other dragged objects are skipped.
				if (obj is not LogicalElement dragElement)
					return;

				var dragInfo = new DragInfos
				{
					Color = System.Drawing.Color.Transparent,
					DragName = dragElement.Name
				};

				// When the target is not a TacticContainer, the entry keeps its transparent
				// colour.
				if (values[1] is TacticContainer container)
				{
					// A missing view model counts as a rejected drop and shows gray.
					if (vm?.IsElementDrop(dragElement, container) ?? false)
					{
						// If the element fits the current container.
						dragInfo.Color = container.Type switch
						{
							ETypeTacticElement.Nf => System.Drawing.Color.FromArgb(50, 255, 140, 0),
							ETypeTacticElement.NfTfot => System.Drawing.Color.FromArgb(50, 255, 0, 0),
							ETypeTacticElement.Tfot => System.Drawing.Color.FromArgb(50, 0, 230, 230),
							_ => System.Drawing.Color.Transparent,
						};
					}
					else
					{
						// If the container type does not match the selected element.
						dragInfo.Color = System.Drawing.Color.Gray;
					}
				}
				dragInfos.Add(dragInfo);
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
