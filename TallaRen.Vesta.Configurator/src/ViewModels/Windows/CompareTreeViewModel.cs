/*
 * Builds two flat element collections, one for the new configuration and one for the old, and
 * marks each element whose counterpart on the other side is missing or differs. The device
 * constructor turns a list of new devices and an old device tree into elements, then checks each
 * side against the other with CompareDevice. The keyboard constructor flattens two keyboards into
 * root, section, public LED, LED and key elements, and checks each one against the opposite
 * keyboard with CompareKeyboard. Both routes end in Compare, which can only clear an element's
 * Coincide flag. The mismatch message they leave is what OnShowCompareMessage shows for a selected
 * node.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using Common;
    using Common.Enums;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Xpf;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Ribbon;
    using Models;
    using Services;
    using Vesta.DB.Entities;
    using Vesta.DB.Entities.Base;
    using static Vesta.DB.EntitiesHelper.DeviceTypeHelper;
    using Device = Vesta.DB.Entities.Devices.Device;
    using Keyboard = Vesta.DB.Entities.Keyboard;
    using Key = Vesta.DB.Entities.Key;

    /// <summary>
    /// Модель для сравнения дерева 
    /// </summary>
    internal sealed class CompareTreeViewModel : ViewModelBase
    {
        private bool isNew;
        private bool isCompareDevice;

        public CompareTreeViewModel([Configurator.Annotations.NotNull] IEnumerable<Device> newDeviceCollection, Device oldRootDevice)
        {
            NewCollection = new ObservableCollection<CompareTreeElement>();
            OldCollection = new ObservableCollection<CompareTreeElement>();
            IsCompareDevice = true;

            // Only active new devices are added. Third-party devices other than Edacs7106 get an
            // Id made of the parent's serial number followed by their own, e.g. parent "12" and
            // device "3" give "123"; every other device uses its bare serial. Matching later goes
            // by SerialNumber, not Id, so the two sides can use different Id schemes.
            newDeviceCollection.Where(item => item.Active).ForEach(item => NewCollection.Add(new CompareTreeElement(item.SvgSourse, item.Priority)
            {
                Id = item.DeviceType.Mode == EDeviceMode.ThirdParty && item.Type != EDeviceType.Edacs7106 ? item.Parent.SerialNumber + item.SerialNumber : item.SerialNumber,
                ParentId = item.Parent?.SerialNumber,
                SerialNumber = item.SerialNumber,
                Name = item.Name,
                AddressString = item.AddressString,
                TextForLoading = item.TextForLoading,
                Device = item
            }));
            // Expand yields the root and all its descendants, and the Active filter runs
            // afterwards, so an active child of an inactive device is still listed. Old elements
            // are keyed by GUIDs, unlike the new ones.
            EnumerableEx.Return(oldRootDevice)
                                        .Expand(item =>item.Children)
                                        .ToList()
                                        .Where(item => item.Active)
                                        .ForEach(item => OldCollection.Add(new CompareTreeElement(item.SvgSourse, item.Priority)
            {
                Id =item.ElementGuid.ToString(),
                ParentId = item.ParentGuid.ToString(),
                SerialNumber = item.SerialNumber,
                Name = item.Name,
                AddressString = item.AddressString,
                TextForLoading = item.TextForLoading,
                Device = item
            }));

            // Both directions are checked so that a device present on only one side is flagged in
            // that side's tree.
            OldCollection.ForEach(item => CompareDevice(item, NewCollection));
            NewCollection.ForEach(item => CompareDevice(item, OldCollection));
        }

        public CompareTreeViewModel([Configurator.Annotations.NotNull] Keyboard newKeyboard, Keyboard oldKeyboard)
        {
            // New elements are compared against the old keyboard's entities directly, not against
            // the old element collection, and the reverse holds for old elements.
            NewCollection = BuildCollectionKeyboard(newKeyboard);
            OldCollection = BuildCollectionKeyboard(oldKeyboard);
            IsCompareDevice = false;

            NewCollection.ForEach(item => CompareKeyboard(item, oldKeyboard));
            OldCollection.ForEach(item => CompareKeyboard(item, newKeyboard));
        }

        public bool IsNew
        {
            get => isNew;
            set => SetProperty(ref isNew, value, nameof(IsNew));
        }
        /// <summary>
        /// Tells which constructor built the model: true for the device comparison, false for the
        /// keyboard one.
        /// </summary>
        public bool IsCompareDevice
        {
            get => isCompareDevice;
            set => SetProperty(ref isCompareDevice, value, nameof(IsCompareDevice));
        }
        public ObservableCollection<CompareTreeElement> NewCollection { get; set; }
        public ObservableCollection<CompareTreeElement> OldCollection { get; set; }

        public static ICommand CustomSortCommand => new DelegateCommand<NodeSortArgs>(CustomSortDeviceGrid.CustomSort);

        public ICommand ShowCompareMessageCommand => new DelegateCommand<TreeListControl>(OnShowCompareMessage);

        /// <summary>
        /// Only the first selected node is used, and only a mismatched element shows a box. A
        /// mismatch without a message, such as a device for which CompareDevice found no
        /// counterpart, falls back to the not-found text.
        /// </summary>
        private static void OnShowCompareMessage(TreeListControl tree)
        {
            TreeListNode[] selectedNodes = tree.GetSelectedNodes();
            if (selectedNodes.Any())
            {
                CompareTreeElement element = selectedNodes.First().Content as CompareTreeElement;
                if (element is { Coincide: false })
                {
                    DXMessageBox.Show(string.IsNullOrEmpty(element.CompareMessage)
                        ? ResManager.CompareDeviceNotFound
                        : element.CompareMessage, element.Name);
                }
            }
        }

        /// <summary>
        /// Flattens a keyboard into elements whose Ids come from a type name plus an address or
        /// type rather than from instances, so the same part in two keyboards gets the same Id. The
        /// second constructor argument is 0 for the keyboard, 4 for sections, 3 for public LEDs, 2
        /// for LEDs and 1 for keys.
        /// </summary>
        [Configurator.Annotations.NotNull]
        private static ObservableCollection<CompareTreeElement> BuildCollectionKeyboard([Configurator.Annotations.NotNull] Keyboard keyboard)
        {
            ObservableCollection<CompareTreeElement> collection = new ObservableCollection<CompareTreeElement>(){new CompareTreeElement(keyboard.SvgSourse, 0)
            {
                Id = keyboard.ElementId,
                ParentId = keyboard.ParentElementId,
                Name = keyboard.Device.TextForLoading,
                KeyboardElement = keyboard,
                SerialNumber = keyboard.Device.SerialNumber
            } };

            keyboard.Sections.ForEach(item => collection.Add(new CompareTreeElement(item.SvgSourse, 4)
            {
                Id = $"{nameof(Section)}{item.Address}",
                ParentId = item.ParentElementId,
                Name = item.Name,
                Address = item.Address,
                KeyboardElement = item
            }));

            keyboard.PublicLeds.ForEach(item =>
               {
                   // Public LEDs are deduplicated by Type: only the first LED of each type gets an
                   // element, because its Id holds no address.
                   if (collection.Count(it => it.Id == $"{nameof(PublicLed)}{item.Type}") == 0)
                       collection.Add(new CompareTreeElement(item.SvgSourse, 3)
                   {
                       Id = $"{nameof(PublicLed)}{item.Type}",
                       ParentId = item.ParentElementId,
                       Name = item.Name,
                       Address = (int)item.Type,
                       KeyboardElement = item
                   });
               });

            keyboard.Leds.ForEach(item => collection.Add(new CompareTreeElement(item.SvgSourse, 2)
            {
                Id = $"{nameof(Led)}{item.Address}",
                ParentId = item.ParentElementId,
                Name = item.Name,
                Address = item.Address,
                KeyboardElement = item
            }));

            // Keys whose Type is PowerSupply or earlier in the enum keep their own parent. Any
            // other key is placed under the section with the same address, e.g. address 3 goes
            // under "Section3". The Id holds both type and address, so keys that share an address
            // but differ in type get distinct Ids.
            keyboard.Keys.ForEach(item => collection.Add(new CompareTreeElement(item.SvgSourse, 1)
            {
                Id = $"{nameof(Key)}{item.Type}{item.Address}",
                ParentId = item.Type <= EKeyType.PowerSupply ? item.ParentElementId : $"{nameof(Section)}{item.Address}",
                Name = item.Name,
                Address = item.Address,
                KeyboardElement = item

            }));

            return collection;
        }

        /// <summary>
        /// Finds elementA's counterpart among the other side's elements. It clears Coincide when no
        /// counterpart is found, when TextForLoading differs, or, except for power supplies, when
        /// the CRCs differ; only the CRC case writes a message.
        /// </summary>
        private static void CompareDevice([Configurator.Annotations.NotNull] CompareTreeElement elementA, [Configurator.Annotations.NotNull] IReadOnlyCollection<CompareTreeElement> elements)
        {
            CompareTreeElement elementB;
            // Serial numbers that parse below 100 on a device with a parent are looked up through
            // that parent: first the parent by serial, then among its children. E.g. serial "5"
            // under "1200" needs "1200" on the other side with a child "5", while serial "1200" is
            // matched directly.
            if (int.TryParse(elementA.SerialNumber, out int serialNumber) && serialNumber < 100 && elementA.Device.Parent != null)
            {
                CompareTreeElement parentElementA = elements.FirstOrDefault(i => i.SerialNumber == elementA.Device.Parent.SerialNumber);
                Device oldDevice = parentElementA?.Device.Children.FirstOrDefault(i => i.SerialNumber == elementA.SerialNumber);
                // A missing parent or missing child ends the check with a mismatch and no message.
                if (oldDevice == null)
                {
                    elementA.Coincide = false;
                    return;
                }
                // A text difference marks the mismatch but lets the checks go on, so a CRC message
                // can still be set.
                if (elementA.Device.TextForLoading != oldDevice.TextForLoading)
                {
                    elementA.Coincide = false;
                }
                elementB = elements.FirstOrDefault(i => i.Device.SerialNumber == oldDevice.SerialNumber);
            }
            else
            {
                elementB = elements.FirstOrDefault(i => i.SerialNumber == elementA.SerialNumber);
            }

            if (elementB == null)
            {
                elementA.Coincide = false;
                return;
            }
            if (elementA.Device.TextForLoading != elementB.Device.TextForLoading)
            {
                elementA.Coincide = false;
            }

            // Power supplies stop after the text check and never reach the CRC comparison.
            if(elementA.Device.Type.IsPowerSupply())
                return;
            
            if (!Compare(elementA.Device, elementB.Device, elementA))
            {
                elementA.CompareMessage = elementA.Device.GetNoCompareMessage(elementB.Device);
            }
        }
        /// <summary>
        /// Picks the counterpart in the other keyboard by the element's entity type. LEDs and
        /// sections are matched by Address, public LEDs by Type, keys by both, and the root element
        /// is compared with the whole keyboard.
        /// </summary>
        private static void CompareKeyboard([Configurator.Annotations.NotNull] CompareTreeElement element, Keyboard keyboard)
        {
            switch (element.KeyboardElement)
            {
                case Keyboard k:
                    if (!Compare(k, keyboard, element))
                    {
                        element.CompareMessage = k.GetNoCompareMessage(keyboard);
                    }
                    if (k.Device.TextForLoading != keyboard.Device.TextForLoading)
                    {
                        element.Coincide = false;
                    }
                    break;
                case Led led:
                {
                    var compareLed = keyboard.Leds.FirstOrDefault(item => item.Address == led.Address);
                    if (!Compare(led, compareLed, element))
                    {
                        element.CompareMessage = led.GetNoCompareMessage(compareLed);
                    }
                    break;
                }
                case PublicLed publicLed:
                {
                    var comparePubLed = keyboard.PublicLeds.FirstOrDefault(item => item.Type == publicLed.Type);
                    if (!Compare(publicLed, comparePubLed, element))
                    {
                        element.CompareMessage = publicLed.GetNoCompareMessage(comparePubLed);
                    }
                    break;
                }
                case Section section:
                {
                    var compareSection = keyboard.Sections.FirstOrDefault(item => item.Address == section.Address);
                    if (!Compare(section, compareSection, element))
                    {
                        element.CompareMessage = section.GetNoCompareMessage(compareSection);
                    }
                    break;
                }
                case Key key:
                {
                    var compareKey = keyboard.Keys.FirstOrDefault(item => item.Address == key.Address && item.Type == key.Type);
                    if (!Compare(key, compareKey, element))
                    {
                        element.CompareMessage = key.GetNoCompareMessage(compareKey);
                    }
                    break;
                }
                // An entity of any other type counts as a mismatch without a message.
                default:
                {
                    element.Coincide = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Two entities match when their CRCs are equal; a missing counterpart makes the right side
        /// null, so the check fails for a non-null CRC. The assignment evaluates to false, so a
        /// mismatch both clears Coincide and is reported to the caller, while a match leaves
        /// Coincide as it was.
        /// </summary>
        private static bool Compare(Entity objectA, Entity objectB, CompareTreeElement element)
        {
            if (objectA.GetCRC() == objectB?.GetCRC())
            {
                return true;
            }
            return element.Coincide = false;
        }
    }
}
