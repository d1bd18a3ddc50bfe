/*
 * Holds one row of a comparison tree. It carries an Id and ParentId for tree layout, address, name
 * and loading data, and an icon source and sort priority that are fixed at construction. It can
 * link to a keyboard element or a device, and keeps a match flag with a message describing the
 * comparison.
 */
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Models;

internal sealed class CompareTreeElement : ISvgImageSourse, ISortPriority, ISortAddress
{
	internal CompareTreeElement(string svgSourse, int priority)
	{
		SvgSourse = svgSourse;
		Priority = priority;
		// Every element starts out marked as matching until a caller sets Coincide to false.
		Coincide = true;
	}

	public string Id { get; set; }

	public string ParentId { get; set; }

	public int Address { get; set; }

	public string Name { get; set; }

	public string SerialNumber { get; set; }

	public string AddressString { get; set; }

	public string TextForLoading { get; set; }

	public bool Coincide { get; set; }

	public int Priority { get; }

	public string SvgSourse { get; }

	public KeyboardElement KeyboardElement { get; set; }

	public Device Device { get; set; }

	public string CompareMessage { get; set; }
}
