/*
 * Builds nodes for a two-level device-type tree. Group nodes use the group name as Id, and type
 * nodes use their group's name as ParentId, so a tree control can join them by Id. Each type's
 * group is read from the DeviceGroupAttribute on its enum member.
 */
using System;
using System.Reflection;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Extension;

namespace TallaRen.Vesta.Configurator.Models;

public sealed class DeviceTypeNode
{
	public DeviceTypeNode(EDeviceType type, string mask)
	{
		Type = type;
		Name = EnumHelper.GetDisplayValue(type);
		Description = EnumHelper.GetDisplayDescriptionValue(type);
		Id = Type.ToString();
		Group = GetGroup(type);
		ParentId = Group.ToString();
		Mask = mask;
	}

	/// <summary>
	/// Group nodes leave Type, Mask and Description at their defaults, and ParentId stays null,
	/// which makes them the roots.
	/// </summary>
	public DeviceTypeNode(EDeviceGroup group)
	{
		Group = group;
		Name = EnumHelper.GetDisplayValue(group);
		Id = group.ToString();
	}

	public string Name { get; set; }

	public string Description { get; set; }

	public string Mask { get; set; }

	public EDeviceType Type { get; set; }

	public EDeviceGroup Group { get; set; }

	public string Id { get; set; }

	public string ParentId { get; set; }

	internal static EDeviceGroup GetGroup(EDeviceType type)
	{
		// Reflection looks up the enum field named like the value and reads its
		// DeviceGroupAttribute, taking the first one found.
		var customAttributes =
			type.GetType().GetField(type.ToString())?.GetCustomAttributes(typeof(DeviceGroupAttribute), false) as
				DeviceGroupAttribute[];
		if (customAttributes != null)
		{
			return (customAttributes)[0].Group;
		}
		// Reached when no field matches, for example an undefined numeric value whose ToString is
		// a number, so GetField returns null.
		throw new InvalidOperationException();
	}
}
