/*
 * Decides which device types may be added under a given parent device and turns them into nodes
 * for a picker. GetAddDeviceList asks GetDeviceTypes for types chosen by the parent's type, adds
 * one DeviceTypeNode per type with its mask, then one node per distinct group.
 * GetAddZoneExitTypesList builds the same two-part list from every EZoneExitType value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.Services;

internal static class ListConverterToKey
{
	/// <summary>
	/// Used for a null parent, for parent types without a rule of their own, and when a panel
	/// already has its maximum of active children.
	/// </summary>
	private static readonly List<EDeviceType> EmptyAddDeviceList = new List<EDeviceType>
	{
		EDeviceType.Panel,
		EDeviceType.PassengerIntercom,
		EDeviceType.KeyReader,
		EDeviceType.AlarmAndSabotageLamp,
		EDeviceType.VoicePanel,
		EDeviceType.VoiceFloorBoard,
		EDeviceType.GkpHalfDuplex
	};

	/// <summary>
	/// Offered under Panel or PassengerIntercom; it contains Panel itself, which GetPanelDeviceList
	/// drops from a copy once the setting holds 64 root devices.
	/// </summary>
	private static readonly List<EDeviceType> PanelAddDeviceList = new List<EDeviceType>
	{
		EDeviceType.Panel,
		EDeviceType.PassengerIntercom,
		EDeviceType.KeyReader,
		EDeviceType.AlarmAndSabotageLamp,
		EDeviceType.VoicePanel,
		EDeviceType.VoiceFloorBoard,
		EDeviceType.GkpHalfDuplex,
		EDeviceType.InputModule,
		EDeviceType.Fire1,
		EDeviceType.InterfaceModule,
		EDeviceType.Cabin8,
		EDeviceType.Cabin6,
		EDeviceType.Cabin4,
		EDeviceType.Cabin5,
		EDeviceType.Cabin9,
		EDeviceType.Alarm1,
		EDeviceType.Evacuation1,
		EDeviceType.TechAlarm1,
		EDeviceType.OperatingCancellation,
		EDeviceType.Access1,
		EDeviceType.VoiceDirectorFloor,
		EDeviceType.FireDetector,
		EDeviceType.SoundSignalingDevice,
		EDeviceType.StartDevice,
		EDeviceType.PassengerIntercomSwitch,
		EDeviceType.Security1,
		EDeviceType.Alert1,
		EDeviceType.Doors4,
		EDeviceType.Doors8,
		EDeviceType.VoiceCallButton,
		EDeviceType.VoiceKeyboard,
		EDeviceType.LouveredBlade,
		EDeviceType.CoordinationCompartmentFire,
		EDeviceType.Microphone,
		EDeviceType.Loudspeaker,
		EDeviceType.Annunciator,
		EDeviceType.Ringer,
		EDeviceType.GkpLight,
		EDeviceType.GkpFull,
		EDeviceType.Virtual,
		EDeviceType.LouveredBladeWithRepetitionPoints,
		EDeviceType.FloorTargeting,
		EDeviceType.FloorTargetingTypeVr,
		EDeviceType.CallSignaling,
		EDeviceType.VoiceDirector,
		EDeviceType.SmokeDiffuser,
		EDeviceType.Courtyard,
		EDeviceType.FireDetectorWithSelectiveOutput,
		EDeviceType.FireDetectorWithRelay,
		// The modules the device search makes of the serials it finds, so that it can add them.
		EDeviceType.AMC1_42,
		EDeviceType.MultiInputModule8,
		EDeviceType.MultiInputModule8Legacy,
		EDeviceType.Hal,
		EDeviceType.Aud,
		EDeviceType.AMPCUnion,
		EDeviceType.PowerSupply315_12V_10A,
		EDeviceType.PowerSupply315_12V_4A
	};

	private static readonly List<EDeviceType> InterfaceModuleAddDeviceList = new List<EDeviceType>
	{
		EDeviceType.AsfBypass,
		EDeviceType.AsfStart,
		EDeviceType.AsfVoice,
		EDeviceType.GkpStart
	};

	private static readonly List<EDeviceType> AspirationAddDeviceList = new List<EDeviceType>
	{
		EDeviceType.Cabin8,
		EDeviceType.Cabin6,
		EDeviceType.Cabin4,
		EDeviceType.Cabin5,
		EDeviceType.Cabin9,
		EDeviceType.OperatingCancellation,
		EDeviceType.VoiceDirectorFloor,
		EDeviceType.FireDetector,
		EDeviceType.SoundSignalingDevice,
		EDeviceType.StartDevice
	};

	[NotNull]
	public static IEnumerable<DeviceTypeNode> GetAddDeviceList([CanBeNull] Device parent)
	{
		List<DeviceTypeNode> deviceList = new();
		var deviceTypes = GetDeviceTypes(parent)
			.ToList();
		// Type nodes come first, each carrying the Mask read from DeviceInfoHelper.DeviceInfos for
		// its type.
		deviceTypes.ForEach(item => deviceList.Add(new DeviceTypeNode(item, DeviceInfoHelper.DeviceInfos[item].Mask)));
		// Group nodes follow; Distinct makes types that share a group yield one group node, so
		// three types in two groups give five nodes.
		deviceTypes
			.Select(item => DeviceTypeNode.GetGroup(item))
			.Distinct()
			.ForEach(item => deviceList.Add(new DeviceTypeNode(item)));

		return deviceList;
	}

	[NotNull]
	public static IEnumerable<ZoneExitTypeNode> GetAddZoneExitTypesList()
	{
		List<ZoneExitTypeNode> typeList = new();
		// Enum.GetValues returns every defined member, so a new exit type is listed without
		// changes here.
		var exitTypes = Enum.GetValues(typeof(EZoneExitType))
			.Cast<EZoneExitType>()
			.ToList();
		exitTypes.ForEach(item => typeList.Add(new ZoneExitTypeNode(item)));
		exitTypes
			.Select(item => ZoneExitTypeNode.GetGroup(item))
			.Distinct()
			.ForEach(item => typeList.Add(new ZoneExitTypeNode(item)));

		return typeList;
	}

	private static IEnumerable<EDeviceType> GetDeviceTypes([CanBeNull] Device parent)
	{
		if (parent == null)
		{
			return EmptyAddDeviceList;
		}

		// Detector-like parents, such as FireDetector or CallSignaling, are offered their own type
		// and the types found below them, not a fixed list.
		return parent.Type switch
		{
			EDeviceType.Panel or EDeviceType.PassengerIntercom => GetPanelDeviceList(PanelAddDeviceList, parent as Panel),
			EDeviceType.InterfaceModule => InterfaceModuleAddDeviceList,
			EDeviceType.VoiceDirectorFloor or EDeviceType.FireDetector or EDeviceType.SoundSignalingDevice or EDeviceType.StartDevice
				or EDeviceType.Alert1
				or EDeviceType.LouveredBladeWithRepetitionPoints or EDeviceType.FloorTargeting or EDeviceType.FloorTargetingTypeVr or EDeviceType.CallSignaling => GetDeviceList(parent),
			EDeviceType.Asd or EDeviceType.Asd2 or EDeviceType.Asd3 => AspirationAddDeviceList,
			_ => EmptyAddDeviceList
		};
	}

	private static IEnumerable<EDeviceType> GetPanelDeviceList(List<EDeviceType> deviceList, Panel parent)
	{
		// Children with address 0 are left out of the count below.
		var activeChildren = parent
			.ChildrenDevices.Where(item => item.Address > 0)
			.ToList();

		// Below 64 root devices in the whole setting, only the panel's own limit applies: with
		// MaxChildrenDevice 8 and 8 active addressed children, nothing is offered.
		if (parent.Setting.Devices.Count(item => item.DeviceType.IsRootDevice) < 64)
		{
			if (activeChildren.Count(item => item.Active) >= parent.DeviceType.MaxChildrenDevice)
			{
				return EmptyAddDeviceList;
			}

			return deviceList;
		}

		// At 64 or more root devices the child limit is not checked; a copy is used so the shared
		// static list keeps the parent's type.
		var result = deviceList.ToList();
		result.Remove(parent.Type);

		return result;
	}

	/// <summary>
	/// Expand walks from the parent through Children, so the parent's own type comes first, then
	/// those of every descendant.
	/// </summary>
	[NotNull]
	private static IEnumerable<EDeviceType> GetDeviceList([NotNull] Device parent) => EnumerableEx.Return(parent).Expand(item => item.Children).Select(item => item.Type);
}
