/*
 * Builds one panel's device tree, zones, partitions, tactics and access keys from a parsed
 * PanelConfig, collecting every new object in the builder's lists until Save hands them to the
 * repository manager. GetCompareDevices drives the build in a fixed order. It seeds global flag
 * tactics and global partitions from the stored project (unless comparing) and creates the root
 * panel. It then builds zones and partitions before tactics and links, because those look up Rays,
 * Groups and LogicalElements by address. Modules come before detectors, which find their parent
 * module among Devices by serial, and access keys come last, once address strings are final. Build
 * wraps GetCompareDevices for an import and also passes message display on to the new panel.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

#endregion

namespace TallaRen.Vesta.Configurator.BuilderXML.BuilderConfiguration
{
	/// <summary>
	/// Логика на создание объекта панели
	/// </summary>
	internal sealed class PanelBuilderConfiguration : DefaultBuilderElement
	{
		#region Constructor

		/// <summary>
		/// Every collection starts empty and only grows, since no method here clears them. A second
		/// GetCompareDevices call on the same instance therefore adds on top of the first call's
		/// results.
		/// </summary>
		public PanelBuilderConfiguration(IRepositoryManager manager)
			: base(manager)
		{
			Tactics = new List<Tactic>();
			GlobalTactics = new List<Tactic>();
			GlobalPartitions = new List<LogicalElement>();
			LinkTactics = new List<Tactic>();
			TacticElements = new List<TacticElement>();
			Rays = new List<Ray>();
			Groups = new List<Group>();
			Message = new StringBuilder();
		}


		#endregion

		#region Properties

		/// <summary>
		/// Local tactics made by BuildTactic (fire, technological and partition tactics), handed to
		/// Manager.AddTactic in Save.
		/// </summary>
		public List<Tactic> Tactics
		{
			get;
		}

		/// <summary>
		/// Flag tactics copied from the manager plus the ones CheckGlobalTacticCount adds. A bit
		/// index in a flag mask selects a tactic by its position among the Flag-kind entries.
		/// </summary>
		public List<Tactic> GlobalTactics
		{
			get;
		}

		/// <summary>
		/// Logical elements of global partition rays, taken from the stored project or padded in
		/// GetCompareDevices. BuildPartitions reads them by the index 31 - FlagNum.
		/// </summary>
		public List<LogicalElement> GlobalPartitions
		{
			get;
		}

		/// <summary>
		/// Link tactics made by BuildLink. A later link group with the same set of outputs reuses
		/// one of these instead of creating a new tactic.
		/// </summary>
		public List<Tactic> LinkTactics
		{
			get;
		}

		/// <summary>
		/// Every input, output and locked element created for local, global and link tactics; Save
		/// stores them after the tactics.
		/// </summary>
		public List<TacticElement> TacticElements
		{
			get;
		}

		/// <summary>
		/// Rays created here: zone rays, numbered partitions and padded global partitions. Tactic
		/// and device placement look zones up here by Address.
		/// </summary>
		public List<Ray> Rays
		{
			get;
		}

		/// <summary>
		/// Groups created from APT and ONOFF zones. Lookups by Address here resolve group
		/// references in zone and device settings.
		/// </summary>
		public List<Group> Groups
		{
			get;
		}

		/// <summary>
		/// Warnings gathered from each zone's and device's CheckSettings, one line per non-empty
		/// result.
		/// </summary>
		public StringBuilder Message
		{
			get;
		}

		#endregion

		#region Method

		/// <summary>
		/// Получаю устройства панели из конфигурации (используется также при сравнении двух проектов)
		/// </summary>
		public List<Device> GetCompareDevices(PanelConfig panelConfig, bool IsCompare = false)
		{
			// When comparing, nothing is copied from the stored project. GlobalTactics then holds
			// only what CheckGlobalTacticCount creates, and GlobalPartitions only the padded ones.
			if (!IsCompare)
			{
				GlobalTactics.AddRange(
					Manager.GlobalTactics.Where(i => (i.GlobalTactic == EGlobalTactic.Flag)));
				GlobalPartitions.AddRange(
					Manager.AllLogicalElements.Where(item => item.Ray?.ERayType == ERayType.GlobalPartition));
			}

			// Each flag value is switched on, with num being the lambda's second argument. A value
			// of 1 makes sure global tactic num exists; a value of 2 pads the global partitions;
			// any other value is ignored.
			panelConfig.Flags.ForEach((item, num) =>
			{
				switch (item)
				{
					case 1:
						// Grows GlobalTactics to at least num + 1 entries, so a later bit index of
						// num resolves.
						CheckGlobalTacticCount(num);

						break;
					case 2:
						// Pads to 32 - num partitions. For example, with num 3 and 10 existing
						// partitions, 32 - 3 - 10 = 19 are added, giving 29.
						if (GlobalPartitions.Count < 32 - num)
							Enumerable.Range(0, 32 - num - GlobalPartitions.Count).ForEach(_ =>
							{
								Ray ray = new Ray
								{
									ERayType = ERayType.GlobalPartition,
									Algorithm = EAlgorithm.And,
									Name = ResManager.Partition
								};
								// The padded rays go into Rays and LogicalElements so that Save
								// stores them with the rest of the build.
								Rays.Add(ray);
								LogicalElement logic = new LogicalElement
								{
									Ray = ray,
									Name = ray.Name
								};
								GlobalPartitions.Add(logic);
								LogicalElements.Add(logic);
							});

						break;
				}
			});

			// The panel type is the single DeviceInfos entry whose Mode is Panel and whose SubType
			// equals AuxDate[1020], where 255 counts as 0. Single throws if no entry or several
			// entries match.
			KeyValuePair<EDeviceType, IDeviceInfo> pair = DeviceInfoHelper.DeviceInfos.Single(item =>
				item.Value.Mode == EDeviceMode.Panel && item.Value.SubType == (panelConfig.AuxDate[1020] != 255
					? panelConfig.AuxDate[1020]
					: 0));

			Panel rootDevice = (Panel) DeviceTypeHelper.CreateDevice(pair.Key);
			// int.Parse throws if PanelId is not a plain integer.
			rootDevice.Address = int.Parse(panelConfig.PanelId);
			rootDevice.SerialNumber = panelConfig.Serial;
			rootDevice.Type = pair.Key;
			rootDevice.Active = true;
			rootDevice.State = true;
			rootDevice.IsUniqTextForLoading = true;
			// Uses the text of the Panels entry whose serial matches this panel, or an empty
			// string when none matches.
			rootDevice.TextForLoading = panelConfig.Panels
				.FirstOrDefault(item => (item.Serial == panelConfig.Serial))
				?.TextForLoading ?? string.Empty;
			// These switches are true only for the exact text "1"; an empty or other value gives
			// false.
			rootDevice.CheckConnectRs1 = panelConfig.CheckConnectRs1 == "1";
			rootDevice.CheckConnectRs2 = panelConfig.CheckConnectRs2 == "1";
			rootDevice.CheckLoopRs = panelConfig.CheckLoopRs == "1";
			rootDevice.Password2 = EPasswordConverter.GetPasswordsEnumArray(panelConfig.Password2);
			rootDevice.Password3 = EPasswordConverter.GetPasswordsEnumArray(panelConfig.Password3);
			// The data version is stored as a day count from PanelConfig.StartDate. For example,
			// "10" gives StartDate plus 10 days.
			rootDevice.DataVersion = PanelConfig.StartDate.AddDays(Convert.ToInt32(panelConfig.DataVersion));
			rootDevice.CheckPower = panelConfig.CheckPower == "1";
			rootDevice.CheckLoopDev = panelConfig.CheckLoopDev == "1";
			rootDevice.CheckLeakage = panelConfig.CheckLeakage == "1";
			rootDevice.KeepBadMsg = panelConfig.KeepBadMsg == "1" ? EKeepMsg.Yes : EKeepMsg.No;
			rootDevice.KeepAttentionMsg = panelConfig.KeepAttentionMsg == "1" ? EKeepMsg.Yes : EKeepMsg.No;
			rootDevice.NoSound = panelConfig.NoSound == "1";
			rootDevice.Format = Convert.ToUInt32(panelConfig.Format);
			// A script object is made only for a non-empty script. Its name joins the resource
			// text with the panel's TextForLoading.
			if (!string.IsNullOrEmpty(panelConfig.Script))
			{
				rootDevice.Script = new Script
				{
					Name = $"{ResManager.Script} {rootDevice.TextForLoading}",
					Code = panelConfig.Script,
					Panel = rootDevice
				};
			}

			// The root joins Devices before everything else. Later steps take
			// rootDevice.LogicalElements.First() as the parent of every zone, so that element must
			// exist before BuildZones.
			Devices.Add(rootDevice);
			AddLogicalDevice(rootDevice);

			BuildRootDevices(panelConfig, rootDevice, IsCompare);

			// Only panels marked "1" are linked. The device is searched first among devices built
			// here, then among stored devices; a serial found in neither is skipped.
			panelConfig.Panels.ForEach(item =>
			{
				if (item.ShowMsg != "1")
					return;

				Device device = Devices.FirstOrDefault(it => item.Serial == it.SerialNumber) ??
				                Manager.AllDevices.FirstOrDefault(it => it.SerialNumber == item.Serial);

				if (device != null)
					rootDevice.ShowMsgDevices.Add(device);
			});

			// Fetched once and passed on, so every device placed by general group sees the same
			// collection.
			ObservableCollection<LogicalElement> GeneralGroups = Manager.GeneralGroups;
			// Zones are built first because BuildTactic, BuildLink and the device placement
			// resolve zone and group addresses through Rays, Groups and LogicalElements.
			BuildZones(panelConfig, rootDevice);

			BuildTactic(panelConfig, rootDevice);
			BuildLink(panelConfig);
			BuildModule(panelConfig, rootDevice, GeneralGroups);
			BuildDetector(panelConfig, rootDevice, GeneralGroups);
			BuildPoweSupply(panelConfig, rootDevice);
			BuildAMPC(panelConfig, rootDevice, GeneralGroups);
			// Dotted addresses, as the add dialog gives them, once every device has its parent; a
			// parent comes before its children here or renews them itself. The logical elements
			// read them from their device, and the access keys below find devices by them.
			Devices.ForEach(item => item.ChangeAddressString());

			// Candidates for key bindings: stored active devices whose parent element has a
			// device, plus the first logical element of each device built here. Union drops
			// repeated references.
			List<LogicalElement> devices = Manager.AllLogicalElements
				.Where(i => i.Device is {Active: true} && i.Parent?.Device != null)
				.Union(Devices.Select(item => item.LogicalElements.First())).ToList();
			// Candidate zones: stored elements with a ray or group, plus the logical elements of
			// rays and groups built here.
			List<LogicalElement> zones = Manager.AllLogicalElements
				.Where(i => i.Ray != null || i.Group != null)
				.Union(Rays.Select(item => item.LogicalElement))
				.Union(Groups.Select(item => item.LogicalElement)).ToList();
			// Runs after the address strings are renewed, since keys bind to elements by matching
			// AddressString.
			UpdateButton(panelConfig, rootDevice, devices, zones, IsCompare);

			// Devices with no parent are dropped from the result, except the root panel matched by
			// serial. Build takes the first element of this list.
			return Devices.Where(item => item.Parent != null || item.SerialNumber == rootDevice.SerialNumber)
				.ToList();
		}

		/// <summary>
		/// Создание объекта панели
		/// </summary>
		public sealed override void Build(RootConfig config, Device rootDevice)
		{
			// The cast throws for any RootConfig that is not a PanelConfig.
			Device device = GetCompareDevices((PanelConfig) config).First();

			// Every stored panel that showed messages from the rootDevice argument also gets the
			// newly built device in its ShowMsgDevices.
			Manager.AllDevices.Where(item => item is Panel panel && panel.ShowMsgDevices.Contains(rootDevice)).ForEach(
				item => { (item as Panel)?.ShowMsgDevices.Add(device); });
		}

		/// <summary>
		/// Создание зон
		/// </summary>
		private void BuildZones(PanelConfig panelConfig, Panel rootDevice)
		{
			// Three zone kinds are handled: ZKPS becomes a ray, APT becomes a group, and ONOFF
			// becomes a zone-off group. Any other zone type is skipped.
			panelConfig.Zones.ForEach(item =>
			{
				if (item is ZKPS zone)
				{
					Ray ray = CreateElements.CreateRay(zone, rootDevice);

					string currentSetting = zone.CheckSettings();

					if (!string.IsNullOrEmpty(currentSetting))
						Message.AppendLine(currentSetting);

					Rays.Add(ray);
					// The element hangs under the panel's logical element. ray.LogicalElement is
					// set so that lookups through Rays reach this element.
					LogicalElement logic = new LogicalElement
					{
						Ray = ray,
						Name = ray.Name,
						AddressString = ray.AddressString,
						Parent = rootDevice.LogicalElements.First()
					};
					ray.LogicalElement = logic;

					LogicalElements.Add(logic);

					// Only zones outside a room chain get their alarm flags here. Chained zones
					// are grouped into partitions at the end of this method.
					if (string.IsNullOrEmpty(zone.NextZoneInRoom) || zone.NextZoneInRoom == "0")
						BuildRayGlobalTactic(logic, zone);
				}
				else if (item is APT groupConfig)
				{
					Group group = CreateElements.CreateGroup(groupConfig, rootDevice);

					string currentSetting = groupConfig.CheckSettings();

					if (!string.IsNullOrEmpty(currentSetting))
						Message.AppendLine(currentSetting);

					Groups.Add(group);
					LogicalElement logic = new LogicalElement
					{
						Group = group,
						Name = group.Name,
						AddressString = group.AddressString,
						Parent = rootDevice.LogicalElements.First()
					};
					// Entry and exit sub-elements of the group. Devices are later placed under
					// them by their GroupDevice value.
					LogicalElement entryZone = new LogicalElement
					{
						Name = ResManager.EntryDevices,
						GroupDevice = EGroupDevice.Entry,
						Parent = logic
					};

					LogicalElement exitzone = new LogicalElement
					{
						Name = ResManager.ExitDevices,
						GroupDevice = EGroupDevice.Exit,
						Parent = logic
					};

					group.LogicalElement = logic;
					LogicalElements.AddRange(new List<LogicalElement> {logic, entryZone, exitzone});
					// Both sub-elements must be in Children, because device placement finds them
					// with Children.First by GroupDevice and throws when they are missing.
					logic.Children.AddRange(new List<LogicalElement> {entryZone, exitzone});

					BuildGroupGlobalTactic(logic, groupConfig);
				}
				else if (item is ONOFF onoff)
				{
					// Same shape as the APT branch: a group with entry and exit sub-elements, but
					// a different set of flag roles.
					Group group = CreateElements.CreateZoneOff(onoff, rootDevice);

					string currentSetting = onoff.CheckSettings();

					if (!string.IsNullOrEmpty(currentSetting))
						Message.AppendLine(currentSetting);

					Groups.Add(group);
					LogicalElement logic = new LogicalElement
					{
						Group = group,
						Name = group.Name,
						AddressString = group.AddressString,
						Parent = rootDevice.LogicalElements.First()
					};
					LogicalElement entryZone = new LogicalElement
					{
						Name = ResManager.EntryDevices,
						GroupDevice = EGroupDevice.Entry,
						Parent = logic
					};

					LogicalElement exitzone = new LogicalElement
					{
						Name = ResManager.ExitDevices,
						GroupDevice = EGroupDevice.Exit,
						Parent = logic
					};

					group.LogicalElement = logic;
					LogicalElements.AddRange(new List<LogicalElement> {logic, entryZone, exitzone});
					logic.Children.AddRange(new List<LogicalElement> {entryZone, exitzone});

					BuildZoneOffGlobalTactic(logic, onoff);
				}
			});

			// A second pass, run after all groups exist, because ZoneIfStart and ReserveZone can
			// name groups that come later in the list. The space-separated numbers must each parse
			// and match a group Address, or First and int.Parse throw.
			panelConfig.Zones.ForEach(item =>
			{
				if (item is APT apt && (!string.IsNullOrEmpty(apt.ZoneIfStart) || !string.IsNullOrEmpty(apt.ReserveZone)))
				{
					Group rootGroup = Groups.First(i => i.Address == int.Parse(apt.Id));

					if (!string.IsNullOrEmpty(apt.ZoneIfStart))
					{
						apt.ZoneIfStart.Split(" ").ToList().ForEach(it =>
						{
							Group group = Groups.First(i => i.Address == int.Parse(it));
							rootGroup.AdditionalGroups.Add(group);
						});
					}

					if (!string.IsNullOrEmpty(apt.ReserveZone))
					{
						apt.ReserveZone.Split(" ").ToList().ForEach(it =>
						{
							Group group = Groups.First(i => i.Address == int.Parse(it));
							rootGroup.ReservGroups.Add(group);
						});
					}
				}
			});

			// Zones that name a next zone in their room. Each BuildPartitions call removes one
			// chain from this list and returns the rest, and num numbers the partitions 1, 2, and
			// so on.
			List<XmlZone> partitionZones = panelConfig.Zones
				.Where(item => item is ZKPS zkps && !string.IsNullOrEmpty(zkps.NextZoneInRoom) &&
				               zkps.NextZoneInRoom != "0")
				.ToList();

			int num = 1;

			while (partitionZones.Any())
			{
				partitionZones = BuildPartitions(partitionZones, rootDevice, panelConfig, num);
				num++;
			}
		}

		/// <summary>
		/// Созадние партиций
		/// </summary>
		private List<XmlZone> BuildPartitions(List<XmlZone> zones, Panel rootDevice, PanelConfig panelConfig, int num)
		{
			// Follows NextZoneInRoom from the first zone until the chain returns to that zone's Id
			// or the next Id is not among the remaining zones. For example, with 1→2, 2→3 and 3→1
			// the chain is [1, 2, 3]; with 3→7 and 7 absent it also stops at [1, 2, 3].
			XmlZone it = zones.First();

			XmlZone currentZone = zones.First();
			List<XmlZone> zoneList = new List<XmlZone> {it};
			// Removing the first zone up front ensures each call shrinks the list, so the caller's
			// while loop ends.
			zones.Remove(it);

			while (it.Id != (currentZone as ZKPS)?.NextZoneInRoom)
			{
				XmlZone item = zones.FirstOrDefault(i =>
					i.Id == (currentZone as ZKPS)?.NextZoneInRoom);

				if (item == null)
					break;

				zoneList.Add(item);

				zones.Remove(item);

				currentZone = item;
			}

			// A snapshot of the zone rays' elements, taken before any partition is added, so the
			// children found below are plain zones.
			List<LogicalElement> rays = LogicalElements.Where(it => it.Ray is {ERayType: ERayType.Zone})
				.ToList();

			LogicalElement logic;

			// If no zone of the chain is the local zone of a common room, a new numbered partition
			// ray is made under the panel.
			if (panelConfig.CommonRooms.All(item => zoneList.All(it => it.Id != item.LocalZone.ToString())))
			{
				Ray ray = new Ray
				{
					ERayType = ERayType.Partition,
					Name = $"{ResManager.Partition} {num}",
					ParentPanel = rootDevice,
					Algorithm = EAlgorithm.And
				};
				logic = new LogicalElement
				{
					Ray = ray,
					Name = ray.Name,
					AddressString = ray.AddressString,
					Parent = rootDevice.LogicalElements.First()
				};
				ray.LogicalElement = logic;

				Rays.Add(ray);
				LogicalElements.Add(logic);
			}
			else
			{
				// Otherwise the chain joins the global partition at 31 - FlagNum of the first
				// matching common room, for example FlagNum 0 → GlobalPartitions[31]. That index
				// must exist, and the partition gets the chain's first zone's FlgIfAlarm as global
				// inputs.
				XmlCommonRoom commonRoom = panelConfig.CommonRooms.First(item =>
					zoneList.Any(it => it.Id == item.LocalZone.ToString()));

				logic = GlobalPartitions[31 - commonRoom.FlagNum];

				BuildRayGlobalTactic(logic, (ZKPS) zoneList.First());
			}

			// Each chain zone's ray element is moved under the partition. Zones with no matching
			// ray element are skipped.
			zoneList.ForEach(it =>
			{
				LogicalElement ray = rays.FirstOrDefault(i => it.Id == i.Ray.Address.ToString());

				if (ray == null)
					return;

				ray.Parent = logic;
				logic.Children.Add(ray);
			});

			// Returns the same list instance it was given, minus this chain's zones.
			return zones;
		}

		/// <summary>
		///  Создаем глобальную тактику для разделов
		/// </summary>
		private void BuildRayGlobalTactic(LogicalElement logic, ZKPS zkps)
		{
			// Each bit set in FlgIfAlarm makes this element an Input of that flag tactic.
			AddTacticElement(zkps.FlgIfAlarm, logic, ETypeTacticElement.Input);
		}

		/// <summary>
		/// Создаем глобальную тактику для групп APT
		/// </summary>
		private void BuildGroupGlobalTactic(LogicalElement logic, APT apt)
		{
			// The three masks give three roles: StartFromFlg sets outputs, FlgIfStart sets inputs
			// and BlockStartFlg sets locked outputs.
			AddTacticElement(apt.StartFromFlg, logic, ETypeTacticElement.Output);
			AddTacticElement(apt.FlgIfStart, logic, ETypeTacticElement.Input);
			AddTacticElement(apt.BlockStartFlg, logic, ETypeTacticElement.OutputLocked);
		}

		/// <summary>
		/// Создаем глобальную тактику для шлейфов с выключаемой зоной
		/// </summary>
		private void BuildZoneOffGlobalTactic(LogicalElement logic, ONOFF onoff)
		{
			// For zone-off groups, StopFromFlg is the one that sets locked outputs.
			AddTacticElement(onoff.StartFromFlg, logic, ETypeTacticElement.Output);
			AddTacticElement(onoff.StopFromFlg, logic, ETypeTacticElement.OutputLocked);
			AddTacticElement(onoff.FlgIfStart, logic, ETypeTacticElement.Input);
		}

		/// <summary>
		/// Добавляем в глобальные тактики
		/// </summary>
		private void AddTacticElement(long flg, LogicalElement element, ETypeTacticElement typeTacticElement)
		{
			// Bits come back highest first, so Max is the first element. For example, flg 5 gives
			// [2, 0] and makes sure at least 3 global tactics exist.
			List<int> flgs = GetFlgs(flg);

			if (flgs.Any()) CheckGlobalTacticCount(flgs.Max());

			flgs.ForEach(it =>
			{
				// The bit index counts only the global tactics whose kind is Flag, in list
				// order, so the order of GlobalTactics must not change between calls.
				Tactic tactic = GlobalTactics.Where(i => (i.GlobalTactic == EGlobalTactic.Flag)).ToList()[it];
				// A second element with the same role on the same tactic is skipped. The check
				// reads the tactic's own TacticElements collection.
				if (tactic.TacticElements.Any(tacEl =>
					tacEl.LogicalElement == element && typeTacticElement == tacEl.Type))
					return;

				TacticElement tacticElement = new TacticElement
					{LogicalElement = element, Tactic = tactic, Type = typeTacticElement};

				TacticElements.Add(tacticElement);
			});
		}

		/// <summary>
		/// Проверяем глобальные тактики на их соответствие с их уже созданым количеством
		/// </summary>
		private void CheckGlobalTacticCount(int count)
		{
			// count is a zero-based index, so count + 1 tactics are needed. For example, with 3
			// existing and count 5, Range(1, 3) adds "Tactic 4", "Tactic 5" and "Tactic 6".
			if (count + 1 <= GlobalTactics.Count)
				return;

			int tacticCount = GlobalTactics.Count;

			Enumerable.Range(1, count + 1 - GlobalTactics.Count).ForEach(it =>
			{
				GlobalTactics.Add(new Tactic {Name = $"Tactic {tacticCount + it}"});
			});
		}

		/// <summary>
		/// Получаем число(флагов) как набор их состовляющих
		/// </summary>
		private static List<int> GetFlgs(long flg)
		{
			// Scans bit positions 31 down to 0, subtracting 2^index whenever flg reaches it. For
			// example, 10 gives index 3 (10 - 8 = 2), then index 1 (2 - 2 = 0), and the loop stops
			// with [3, 1]; a zero flg gives an empty list.
			List<int> numbers = new List<int>();

			int index = 31;

			while (flg != 0)
			{
				long a = (long) Math.Pow(2, index);

				if (flg >= a)
				{
					flg -= a;
					numbers.Add(index);
				}

				if (index == 0)
					break;

				index--;
			}

			return numbers;
		}

		/// <summary>
		/// Создаем тактики
		/// </summary>
		private void BuildTactic(PanelConfig panelConfig, Panel rootDevice)
		{
			// Fire tactics come from zones outside room chains that have a ZoneIfAlarm list. Zones
			// sharing the exact same list text share one tactic, so "2 3" and "3 2" make two
			// tactics.
			panelConfig.Zones
				.Where(item => item is ZKPS zkps && !string.IsNullOrEmpty(zkps.ZoneIfAlarm) &&
				               (string.IsNullOrEmpty(zkps.NextZoneInRoom) || zkps.NextZoneInRoom == "0"))
				.GroupBy(item => ((ZKPS) item).ZoneIfAlarm)
				.ForEach(item =>
				{
					Tactics.Add(AddFirefighterTactic(item, rootDevice));
				});

			// Technological tactics group zone-off zones by the pair of start and stop lists, so
			// only zones whose two texts both match share a tactic.
			panelConfig.Zones
				.Where(item => item is ONOFF onoff &&
				               (!string.IsNullOrEmpty(onoff.StartFromZone) || !string.IsNullOrEmpty(onoff.StopFromZone)))
				.GroupBy(item => (((ONOFF) item).StartFromZone, ((ONOFF) item).StopFromZone))
				.ForEach(item =>
				{
					Tactics.Add(AddTechnologicalTactic(item, rootDevice));
				});

			// Each partition takes its alarm targets from the zone of its first child. Partitions
			// whose first child is not a ZKPS, or has no ZoneIfAlarm, get no tactic.
			LogicalElements.Where(item => item.Ray is {ERayType: ERayType.Partition}).ToList()
				.ForEach(item =>
				{
					if (panelConfig.Zones.FirstOrDefault(it =>
						    it.Id == item.Children.First().Ray.Address.ToString()) is not ZKPS zone ||
					    string.IsNullOrEmpty(zone.ZoneIfAlarm))
						return;

					Tactic tactic = new Tactic {Name = "Tactic " + item.Name, ParentPanel = rootDevice};

					TacticElements.Add(new TacticElement
						{Type = ETypeTacticElement.Input, LogicalElement = item, Tactic = tactic});

					zone.ZoneIfAlarm.Split(" ").ToList().ForEach(i =>
					{
						// Here every target number must be a group Address, or First throws.
						TacticElements.Add(new TacticElement
						{
							Type = ETypeTacticElement.Output,
							LogicalElement = Groups.First(it => it.Address == int.Parse(i)).LogicalElement,
							Tactic = tactic
						});
					});

					Tactics.Add(tactic);
				});
		}

		/// <summary>
		/// Создаем прочие тактики
		/// </summary>
		private void BuildLink(PanelConfig panelConfig)
		{
			// Links are grouped by the external element's address. An existing link tactic is
			// reused when its output count equals the group's link count and its outputs hold
			// every "PanelId.LocalZone" address. For example, two external sources that both drive
			// zones 5 and 6 of panel 2 share one tactic with two inputs.
			panelConfig.Links.GroupBy(item => item.ExtZone).ForEach(item =>
			{
				Tactic tactic = LinkTactics.FirstOrDefault(it =>
					it.TacticElements.Count(i => i.Type == ETypeTacticElement.Output) == item.Count() &&
					item.All(link =>
						it.TacticElements
							.Where(i => i.Type == ETypeTacticElement.Output)
							.Select(i => i.LogicalElement.AddressString)
							.Contains($"{panelConfig.PanelId}.{link.LocalZone}")));

				// The source is a stored non-device element with that address; a group with no
				// such element adds nothing.
				LogicalElement logic = Manager.AllLogicalElements.FirstOrDefault(i =>
					i.Device == null && i.AddressString == item.Key);

				if (logic == null)
					return;

				// A source that sits inside a global partition is replaced by the partition
				// itself.
				if (logic.Parent.Ray?.ERayType is ERayType.GlobalPartition)
					logic = logic.Parent;

				if (tactic != null)
				{
					TacticElements.Add(new TacticElement
						{Type = ETypeTacticElement.Input, LogicalElement = logic, Tactic = tactic});
				}
				else
				{
					tactic = new Tactic {GlobalTactic = EGlobalTactic.Link, Name = ResManager.Link};

					LinkTactics.Add(tactic);

					TacticElements.Add(new TacticElement
						{Type = ETypeTacticElement.Input, LogicalElement = logic, Tactic = tactic});

					// Outputs are resolved only among elements built here; local zones with no
					// element are skipped.
					item.ForEach(link =>
					{
						LogicalElement output = LogicalElements.FirstOrDefault(i =>
							i.Device == null &&
							i.AddressString == $"{panelConfig.PanelId}.{link.LocalZone}");

						if (output != null)
						{
							TacticElements.Add(new TacticElement
								{Type = ETypeTacticElement.Output, LogicalElement = output, Tactic = tactic});
						}
					});
				}
			});
		}

		/// <summary>
		/// Создаем противопожарную тактику
		/// </summary>
		private Tactic AddFirefighterTactic(IGrouping<string, XmlZone> grouping, Panel rootDevice)
		{
			// Named after the group's first zone. Every zone in the group becomes an input through
			// its ray, and First throws if a zone has no ray.
			Tactic tactic = new Tactic
				{Name = "Tactic " + grouping.First().Name, ParentPanel = rootDevice, Type = ETacticType.Firefighter};

			List<TacticElement> inputs = new List<TacticElement>();

			grouping.ToList().ForEach(it =>
			{
				inputs.Add(new TacticElement
				{
					Type = ETypeTacticElement.Input,
					LogicalElement = Rays.First(i => i.Address == int.Parse(it.Id)).LogicalElement,
					Tactic = tactic
				});
			});

			TacticElements.AddRange(inputs);

			((ZKPS) grouping.First()).ZoneIfAlarm.Split(" ").ToList().ForEach(i =>
			{
				LogicalElement output = Groups.FirstOrDefault(it => it.Address == int.Parse(i))?.LogicalElement;

				if (output != null)
				{
					TacticElements.Add(new TacticElement
						{Type = ETypeTacticElement.Output, LogicalElement = output, Tactic = tactic});
				}
			});

			return tactic;
		}

		/// <summary>
		/// Создаем технологическую тактику
		/// </summary>
		private Tactic AddTechnologicalTactic(IGrouping<(string, string), XmlZone> grouping, Panel rootDevice)
		{
			// The zone-off groups themselves are the outputs. Start zones become inputs and stop
			// zones become locked outputs.
			Tactic tactic = new Tactic
				{Name = "Tactic " + grouping.First().Name, ParentPanel = rootDevice, Type = ETacticType.Technological};

			List<TacticElement> outputs = new List<TacticElement>();

			grouping.ToList().ForEach(it =>
			{
				outputs.Add(new TacticElement
				{
					Type = ETypeTacticElement.Output,
					LogicalElement = Groups.First(i => i.Address == int.Parse(it.Id)).LogicalElement,
					Tactic = tactic
				});
			});

			TacticElements.AddRange(outputs);

			// BuildTactic passes only ONOFF zones, and grouping by both lists means the first
			// member's lists hold for the whole group.
			if (grouping.First() is not ONOFF onoff)
				return tactic;

			if (!string.IsNullOrEmpty(onoff.StartFromZone))
			{
				onoff.StartFromZone.Split(" ").ToList().ForEach(i =>
				{
					TacticElements.Add(AddTechnologicalTacticElement(i, ETypeTacticElement.Input, tactic));
				});
			}

			if (!string.IsNullOrEmpty(onoff.StopFromZone))
			{
				onoff.StopFromZone.Split(" ").ToList().ForEach(i =>
				{
					TacticElements.Add(AddTechnologicalTacticElement(i, ETypeTacticElement.OutputLocked, tactic));
				});
			}

			return tactic;
		}

		/// <summary>
		/// Добавляет элемент в технологическую тактику
		/// </summary>
		private TacticElement AddTechnologicalTacticElement(string address, ETypeTacticElement typeTacticElement,
			Tactic tactic)
		{
			// An address is resolved as a group first and then as a ray, so a group wins when both
			// use the same number. First throws when neither matches.
			return new TacticElement
			{
				Type = typeTacticElement,
				LogicalElement = Groups.FirstOrDefault(it => it.Address == int.Parse(address))?.LogicalElement ??
				                 Rays.First(it => it.Address == int.Parse(address)).LogicalElement,
				Tactic = tactic
			};
		}

		/// <summary>
		/// Создаем модуль
		/// </summary>
		private void BuildModule(PanelConfig panelConfig, Panel rootDevice, IEnumerable<LogicalElement> generalGroups)
		{
			// Device types whose info has IsChildrenPanel become modules under the panel. The
			// DeviceInfos indexer throws for a type that has no entry.
			panelConfig.Devices
				.Where(item => DeviceInfoHelper.DeviceInfos[item.DeviceType].IsChildrenPanel)
				.ForEach(item =>
				{
					Device device = CreateElements.CreateModule(item, rootDevice, item.DeviceType);

					string currentSetting = item.CheckSettings();

					if (!string.IsNullOrEmpty(currentSetting))
						Message.AppendLine(currentSetting);

					Devices.Add(device);
					AddLogicalDevice(device);

					// Places the module under its zones, or under a general group when it has no
					// zone.
					AddRayAndGroupInDevice(item, device, generalGroups);
				});
		}

		/// <summary>
		/// Создаем детектор
		/// </summary>
		private void BuildDetector(PanelConfig panelConfig, Panel rootDevice, IEnumerable<LogicalElement> generalGroups)
		{
			panelConfig.Devices
				.Where(item => !DeviceInfoHelper.DeviceInfos[item.DeviceType].IsChildrenPanel)
				.ForEach(item =>
				{
					// A detector's parent is the module whose serial is the detector's serial
					// rounded down to hundreds. For example, "12345" looks for "12300", which
					// requires BuildModule to have run first; detectors without a parent are
					// skipped.
					if (DeviceTypeHelper.IsVestaDetectorChild(item.DeviceType))
					{
						string ser = $"{int.Parse(item.Serial) / 100 * 100}";

						Device parentDevice = Devices.FirstOrDefault(it => (it.SerialNumber == ser));

						if (parentDevice == null)
							return;

						Device device = CreateElements.CreateDetector(item as DeviceEntry, rootDevice, parentDevice,
							item.DeviceType);

						string currentSetting = item.CheckSettings();

						if (!string.IsNullOrEmpty(currentSetting))
							Message.AppendLine(currentSetting);

						Devices.Add(device);
						parentDevice.Children.Add(device);
						AddLogicalDevice(device);

						// Detectors are placed only under rays; zone numbers that are groups or
						// unknown are skipped.
						if (!string.IsNullOrEmpty(item.Zone))
						{
							item.Zone.Split(" ").ToList().ForEach(zone =>
							{
								LogicalElement logic = Rays.FirstOrDefault(i => i.Address == int.Parse(zone))
									?.LogicalElement;

								if (logic == null)
									return;

								LogicalElement log = new LogicalElement
								{
									Device = device,
									Name = device.Name,
									AddressString = device.AddressString,
									Parent = logic
								};
								LogicalElements.Add(log);
								logic.Children.Add(log);
							});
						}
					}
					else if (DeviceTypeHelper.IsMultiInputModule(item.DeviceType) &&
					         !DeviceTypeHelper.IsAMPC(item.DeviceType))
					{
						// A module already built with this serial is only updated and placed.
						// Otherwise BuildMultiInputModule creates its devices, and the one whose
						// serial equals item.Serial is updated; if none matches, nothing is
						// placed.
						Device inputModule = Devices.FirstOrDefault(it => it.SerialNumber?.ToString() == item.Serial);

						if (inputModule != null)
						{
							CreateElements.UpdateModule(inputModule, item);
							AddRayAndGroupInDevice(item, inputModule, generalGroups);

							return;
						}

						BuilderElements.BuildMultiInputModule(item.DeviceType, rootDevice, item, panelConfig)
							.ForEach(it =>
							{
								Devices.Add(it);
								AddLogicalDevice(it);
							});

						inputModule = Devices.FirstOrDefault(it => it.SerialNumber?.ToString() == item.Serial);

						if (inputModule == null)
							return;

						CreateElements.UpdateModule(inputModule, item);
						AddRayAndGroupInDevice(item, inputModule, generalGroups);
					}
				});
		}

		/// <summary>
		/// Создаем блок питания
		/// </summary>
		private void BuildPoweSupply(PanelConfig panelConfig, Panel rootDevice)
		{
			// Each power supply becomes a module first, then supplies are gathered under a shared
			// parent device.
			panelConfig.Devices
				.Where(item => DeviceTypeHelper.IsPowerSupply(item.DeviceType))
				.ForEach(item =>
				{
					Device device = CreateElements.CreateModule(item, rootDevice, item.DeviceType);

					Devices.Add(device);
					AddLogicalDevice(device);
				});

			// The key subtracts a per-type offset from the serial, so supplies that fit one set
			// share a parent. For example, 12V2A at 100, 12V4A at 101 and 24V4A at 102 all give
			// key 100; unlisted types use offset 4.
			Devices.Where(item => DeviceTypeHelper.IsPowerSupply(item.Type)).ToList()
				.GroupBy(item => int.Parse(item.SerialNumber) -
				                 (item.Type switch
				                 {
					                 EDeviceType.StabilizedPowerSupply12V2A => 0,
					                 EDeviceType.StabilizedPowerSupply12V4A => 1,
					                 EDeviceType.StabilizedPowerSupply24V4A => 2,
					                 EDeviceType.BackupPowerSupply24V6A => 3,
					                 _ => 4
				                 })).ForEach(item =>
				{
					// The parent's type comes from the AuxDate slot computed from the first
					// member's Address, with 1 when Address is null. A value of 1 gives
					// WireBarrierController; anything else gives Unknown.
					EDeviceType type = panelConfig.AuxDate[
						                   DeviceHelper.CalcAuxDataIndex(item.First().Address.GetValueOrDefault(1))] ==
					                   1
						? EDeviceType.WireBarrierController
						: EDeviceType.Unknown;

					Device device = DeviceTypeHelper.CreateDevice(type);
					device.Active = true;
					device.State = true;
					device.Type = type;
					device.Parent = rootDevice;
					device.ParentPanel = rootDevice;
					Devices.Add(device);
					AddLogicalDevice(device);
					// Both the device and its logical element are moved under the new parent.
					item.ForEach(it =>
					{
						it.Parent = device;
						it.LogicalElements.First().Parent = device.LogicalElements.First();
						device.Children.Add(it);
					});

					// Zones are read from the XML device whose Id equals the first member's
					// Address; First throws if there is none.
					XmlDevice xmlDevice =
						panelConfig.Devices.First(it => it.Id == item.First().Address.ToString());

					// A ray address yields an element attached to the ray's Children. A group
					// address yields an element whose Parent is the group's entry sub-element;
					// when both match, log is overwritten by the group element before being added.
					if (!string.IsNullOrEmpty(xmlDevice.Zone))
					{
						xmlDevice.Zone.Split(" ").ToList().ForEach(zone =>
						{
							LogicalElement logic = Rays.FirstOrDefault(i => i.Address == int.Parse(zone))
								?.LogicalElement;
							LogicalElement group = Groups.FirstOrDefault(i => i.Address == int.Parse(zone))
								?.LogicalElement;
							LogicalElement log = null;

							if (logic != null)
							{
								log = new LogicalElement
								{
									Device = device,
									Name = device.Name,
									AddressString = device.AddressString,
									Parent = logic
								};
								logic.Children.Add(log);
							}

							if (group != null)
							{
								LogicalElement child = group.Children.First(it =>
									it.GroupDevice == EGroupDevice.Entry);
								log = new LogicalElement
								{
									Device = device,
									Name = device.Name,
									AddressString = device.AddressString,
									Parent = child
								};
							}

							if (log != null)
								LogicalElements.Add(log);

						});
					}

					// The serial and address string are set last, after the children are attached.
					device.SerialNumber = DeviceHelper.GetSerialFakeDevice(device);
					device.State = true;
					device.ChangeAddressString();
				});
		}

		/// <summary>
		/// Создаем объединение модулей AMPC
		/// </summary>
		private void BuildAMPC(PanelConfig panelConfig, Panel rootDevice, IEnumerable<LogicalElement> generalGroups)
		{
			// Same scheme as power supplies: each AMPC module is created, then modules are
			// gathered under one AMPCUnion per key.
			panelConfig.Devices
				.Where(item => DeviceTypeHelper.IsAMPC(item.DeviceType))
				.ForEach(item =>
				{
					Device device = CreateElements.CreateModule(item, rootDevice, item.DeviceType);

					Devices.Add(device);
					AddLogicalDevice(device);
				});

			// Offsets 0 and 1 let a controller and an extend controller pair up. For example,
			// serials 300 and 301 both give key 300 and share one union.
			Devices.Where(item => DeviceTypeHelper.IsAMPC(item.Type)).ToList()
				.GroupBy(item => int.Parse(item.SerialNumber) -
				                 (item.Type switch
				                 {
					                 EDeviceType.AirMonitoringPanelController => 0,
					                 EDeviceType.AirMonitoringPanelExtendController => 1,
					                 _ => 2
				                 })).ForEach(item =>
				{
					Device device = DeviceTypeHelper.CreateDevice(EDeviceType.AMPCUnion);
					device.Active = true;
					device.State = true;
					device.Type = EDeviceType.AMPCUnion;
					device.Parent = rootDevice;
					device.ParentPanel = rootDevice;
					Devices.Add(device);
					AddLogicalDevice(device);
					item.ForEach(it =>
					{
						it.Parent = device;
						it.LogicalElements.First().Parent = device.LogicalElements.First();
						device.Children.Add(it);
					});

					XmlDevice xmlDevice =
						panelConfig.Devices.First(it => it.Id == item.First().Address.ToString());

					if (!string.IsNullOrEmpty(xmlDevice.Zone))
					{
						xmlDevice.Zone.Split(" ").ToList().ForEach(zone =>
						{
							LogicalElement logic = Rays.FirstOrDefault(i => i.Address == int.Parse(zone))
								?.LogicalElement;
							LogicalElement group = Groups.FirstOrDefault(i => i.Address == int.Parse(zone))
								?.LogicalElement;
							LogicalElement log = null;

							if (logic != null)
							{
								log = new LogicalElement
								{
									Device = device,
									Name = device.Name,
									AddressString = device.AddressString,
									Parent = logic
								};
								logic.Children.Add(log);
							}

							if (group != null)
							{
								LogicalElement child = group.Children.First(it =>
									it.GroupDevice == EGroupDevice.Entry);
								log = new LogicalElement
								{
									Device = device,
									Name = device.Name,
									AddressString = device.AddressString,
									Parent = child
								};
							}

							if (log != null)
								LogicalElements.Add(log);
						});
					}
					else
					{
						// A union without zones is placed in the entry zone of the general Failure
						// group.
						LogicalElement logic = generalGroups.First(z =>
							z.Group.GeneralGroupType == EGeneralGroupType.Failure).Children.First(@as =>
							@as.GroupDevice == EGroupDevice.Entry);

						LogicalElement log = new LogicalElement
						{
							Device = device,
							Name = device.Name,
							AddressString = device.AddressString,
							Parent = logic
						};
						LogicalElements.Add(log);
					}

					device.SerialNumber = DeviceHelper.GetSerialFakeDevice(device);
					device.State = true;
					device.ChangeAddressString();
				});
		}

		/// <summary>
		/// Добавляем к созданному устройству раздел или же группу из общих устройств
		/// </summary>
		private void AddRayAndGroupInDevice(XmlDevice xmlDevice, Device device, IEnumerable<LogicalElement> groups)
		{
			// Placement depends on the device role. An exit device in a ray is registered as that
			// ray's exit device. Otherwise it goes under a group's exit sub-element. Fire entry devices
			// go under rays. Other entry devices, except RK2, go under a group's entry sub-element.
			// Unknown addresses are skipped.
			if (!string.IsNullOrEmpty(xmlDevice.Zone))
			{
				xmlDevice.Zone.Split(" ").ToList().ForEach(zone =>
				{
					// In a ray, an exit device gets no logical element; it only joins the ray's
					// ExitsDevices.
					if (device is ExitDevice)
					{
						LogicalElement logic = Rays.FirstOrDefault(i => i.Address == int.Parse(zone))?.LogicalElement;

						if (logic != null)
						{
							logic.Ray.ExitsDevices.Add(device);
						}
						else
						{
							LogicalElement group = Groups.FirstOrDefault(i => i.Address == int.Parse(zone))
								?.LogicalElement;

							if (group == null)
								return;

							// First throws if the group lacks an Exit sub-element, which
							// BuildZones always adds.
							LogicalElement child = group.Children.First(it =>
								it.GroupDevice == EGroupDevice.Exit);

							LogicalElement log = new LogicalElement
							{
								Device = device,
								Name = device.Name,
								AddressString = device.AddressString,
								Parent = child
							};

							LogicalElements.Add(log);
							child.Children.Add(log);
						}
					}
					else if (device is EntryDevice {TypeEntry: ETypeEntry.Firefighter})
					{
						LogicalElement logic = Rays.FirstOrDefault(i => i.Address == int.Parse(zone))?.LogicalElement;

						if (logic == null)
							return;

						LogicalElement log = new LogicalElement
						{
							Device = device,
							Name = device.Name,
							AddressString = device.AddressString,
							Parent = logic
						};
						LogicalElements.Add(log);
						logic.Children.Add(log);
					}
					else if (device is EntryDevice)
					{
						if (device.Type != EDeviceType.RK2)
						{
							LogicalElement logic = Groups.FirstOrDefault(i => i.Address == int.Parse(zone))
								?.LogicalElement;

							if (logic == null)
								return;

							LogicalElement child = logic.Children.First(it =>
								it.GroupDevice == EGroupDevice.Entry);

							LogicalElement log = new LogicalElement
							{
								Device = device,
								Name = device.Name,
								AddressString = device.AddressString,
								Parent = child
							};
							LogicalElements.Add(log);
							child.Children.Add(log);
						}
					}
				});
			}
			else if (device is ExitDevice exitDevice)
			{
				// An exit device with no zone goes to the general group that matches its general
				// signal, with Failure as the default.
				EGeneralGroupType groupType = exitDevice.Signal switch
				{
					EExitTypeSignal.OnStartGeneral => EGeneralGroupType.Start,
					EExitTypeSignal.OnFireStartGeneral => EGeneralGroupType.StartOrFire,
					EExitTypeSignal.OnFireGeneral => EGeneralGroupType.Fire,
					_ => EGeneralGroupType.Failure
				};

				// First throws if no general group of the chosen type exists.
				LogicalElement logic = groups.First(item => item.Group.GeneralGroupType == groupType).Children
					.First(item => item.GroupDevice == EGroupDevice.Exit);

				LogicalElement log = new LogicalElement
				{
					Device = device,
					Name = device.Name,
					AddressString = device.AddressString,
					Parent = logic
				};
				LogicalElements.Add(log);
			}
			else if (device is EntryDevice {TypeEntry: ETypeEntry.Defect} && device.Type != EDeviceType.RK2)
			{
				LogicalElement logic = groups
					.First(item => item.Group.GeneralGroupType == EGeneralGroupType.Failure).Children
					.First(item => item.GroupDevice == EGroupDevice.Entry);

				LogicalElement log = new LogicalElement
				{
					Device = device,
					Name = device.Name,
					AddressString = device.AddressString,
					Parent = logic
				};
				LogicalElements.Add(log);
			}
		}

		/// <summary>
		/// Создаем кнопки и клавиши и присваем их панелям 
		/// </summary>
		private void UpdateButton(LineRootConfig panelConfig, Panel panel, IEnumerable<LogicalElement> devices,
			IEnumerable<LogicalElement> zones, bool IsCompare)
		{
			panelConfig.Buttons.ForEach(item =>
			{
				// A key is looked up by Code: among stored keys unless comparing, then among keys
				// made earlier in this build, and only then created.
				AccessKey accessKey = null;

				if (!IsCompare)
					accessKey = Manager.AllAccessKeys.FirstOrDefault(it => it.Code == item.Code);

				if (accessKey == null)
					accessKey = AccessKeys.FirstOrDefault(it => it.Code == item.Code);

				if (accessKey == null)
				{
					// Only a new key gets bound elements; a reused key keeps its elements and just
					// gains this panel.
					accessKey = new AccessKey {Code = item.Code, Action = EAccessKeyActionConverter.GetActionEnum(item.Action)};

					// "resetZone all" comes as the action "resetZone" with the element "all": the
					// general reset, which binds no elements.
					if (item.Elements.Length > 0 && item.Elements.First() == "all")
					{
						accessKey.Action = EAccessKeyAction.ResetZoneAll;
					}
					else
					{
						// Elements are matched by AddressString against the candidate lists from
						// GetCompareDevices. Unmatched addresses are skipped, and other switch
						// kinds bind nothing.
						switch (accessKey.ESwitchElement)
						{
							case ESwitchElement.Device:
								item.Elements.ForEach(i =>
								{
									LogicalElement logic = devices.FirstOrDefault(it => i == it.AddressString);

									if (logic != null)
										accessKey.DeviceLogicalElements.Add(logic);
								});
								break;
							case ESwitchElement.Zone:
								item.Elements.ForEach(i =>
								{
									LogicalElement logic = zones.FirstOrDefault(it => i == it.AddressString);

									if (logic != null)
										accessKey.ZoneLogicalElements.Add(logic);
								});
								break;
						}
						
					}

					AccessKeys.Add(accessKey);
				}

				// Runs for new and reused keys alike, so one key can serve several panels.
				accessKey.Panels.Add(panel);
			});
		}

		/// <summary>
		/// Stores what Build made: devices, zones and their logical elements, local and global
		/// tactics with their elements, and the new access keys; then writes the file.
		/// </summary>
		public override void Save()
		{
			// Devices go in before rays, groups and logical elements, and tactics go in before
			// tactic elements and access keys.
			Manager.AddNewDevices(Devices);
			Manager.AddRays(Rays, new List<LogicalElement>());
			Manager.AddGroups(Groups, new List<LogicalElement>());
			Manager.AddLogicalElements(LogicalElements, true);
			Tactics.ForEach(Manager.AddTactic);
			// GlobalTactics and LinkTactics pass through AddNewGlobalTactic, which filters what
			// reaches the manager.
			GlobalTactics.Concat(LinkTactics).ForEach(AddNewGlobalTactic);
			TacticElements.ForEach(Manager.AddTacticElement);
			AccessKeys.ForEach(Manager.AddAccessKey);
			Manager.Save();
		}

		/// <summary>
		/// GlobalTactics mixes tactics copied from Manager.GlobalTactics with ones made here. Only
		/// tactics whose ElementGuid still equals its default value are passed to AddGlobalTactic.
		/// </summary>
		private void AddNewGlobalTactic(Tactic item)
		{
			if (item.ElementGuid == default)
				Manager.AddGlobalTactic(item);
		}

		#endregion
	}
}
