/*
 * Holds the keyboard picked from the repository's keyboard collection, hands it to a shared
 * KeyboardViewModel and shows a layout control chosen by the keyboard's device type. Printing,
 * font and orientation editing, element editing and copy/paste of settings all work on that
 * selected keyboard, and each Can... method gates its action, mostly on a keyboard being selected.
 * A key or LED picked inside the layout belongs to KeyboardViewModel and wins over the keyboard in
 * GetSelected. Opening and closing the window restore and save the docking layout through
 * application settings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Properties;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views.Keyboadrs.D64;
using TallaRen.Vesta.Configurator.Views.Keyboadrs.DC3232;
using TallaRen.Vesta.Configurator.Views.Keyboadrs.DCF;
using TallaRen.Vesta.Configurator.Views.Keyboadrs.DCWF;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using TallaRen.Vesta.Vesta.DB.Models;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Docking;
using Key = TallaRen.Vesta.Vesta.DB.Entities.Key;
using Keyboard = TallaRen.Vesta.Vesta.DB.Entities.Keyboard;
using Section = TallaRen.Vesta.Vesta.DB.Entities.Section;


namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
{
    public sealed class KeyboardGridUserControlViewModel : ElementNavBarViewModel, ICanLightElement, IPrintElement,
        IEditKeyboard, ICopyPasteSettingsElement, IEditKeyboardElement, ILightElement
    {
        private readonly IRepositoryManager manager;
        private readonly IElementService elementService;
        private readonly ICopyPasteDeviceService copyPasteDeviceService;
        private Keyboard selectedKeyboard;
        /// <summary>
        /// One layout control per device type, filled by BuildDictionary in the constructor; each
        /// lambda reads KeyboardViewModel for the DataContext only when its control is first
        /// created.
        /// </summary>
        private Dictionary<EDeviceType, Lazy<UserControl>> userModels;

        public KeyboardGridUserControlViewModel(IRepositoryManager manager, KeyboardViewModel keyboardViewModel,
            IElementService elementService, ICopyPasteDeviceService copyPasteDeviceService)
        {
            this.manager = manager;
            this.elementService = elementService;
            this.copyPasteDeviceService = copyPasteDeviceService;
            KeyboardViewModel = keyboardViewModel;
            BuildDictionary();
        }

        public Keyboard SelectedKeyboard
        {
            get => selectedKeyboard;
            set
            {
                // SetValue returns false for an unchanged value, so picking the same keyboard
                // again leaves the inner selection and the shown control as they are.
                if (!SetValue(ref selectedKeyboard, value)) return;
                // With no keyboard selected, the title falls back to the generic element name from
                // resources.
                ElementName = SelectedKeyboard?.Name ?? ResManager.Element;
                // The inner selection is cleared before the keyboard is swapped, so GetSelected is
                // not left holding an element picked on the previous keyboard.
                KeyboardViewModel.ClearSelected();
                KeyboardViewModel.Keyboard = selectedKeyboard;
                // The layout control is looked up by device model; every keyboard model of the
                // catalogue has an entry in userModels. Each control is created once, on first
                // use, and reused for every keyboard of that model.
                CurrentKeyBoardUserControl = SelectedKeyboard != null
                    ? userModels[SelectedKeyboard.Device.Type].Value
                    : null;
                // CurrentKeyBoardUserControl is a plain auto-property that raises no change of its
                // own, so the notification is sent here.
                RaisePropertiesChanged(nameof(CurrentKeyBoardUserControl));
            }
        }

        public ObservableCollection<Keyboard> Keyboards => manager.Keyboards;
        public UserControl CurrentKeyBoardUserControl { get; set; }


        public override void OnWindowLoaded()
        {
            // An empty or null setting, for example after RestoreSettingsControl has cleared it,
            // leaves the default docking layout in place.
            if (!string.IsNullOrEmpty(Settings.Default.KeyboardGridLayout))
                LayoutSerializationService.Deserialize(Settings.Default.KeyboardGridLayout);
        }

        public override void OnWindowClosing()
        {
            // The layout is serialized into the settings first, so SaveLayout stores the current
            // arrangement.
            Settings.Default.KeyboardGridLayout = LayoutSerializationService.Serialize();
            SaveLayout();
        }

        [NotNull]
        public override System.Lazy<UserControl> RestoreSettingsControl()
        {
            // Clearing the stored layout makes the next OnWindowLoaded skip deserialization; the
            // returned Lazy already holds a fresh control bound to this view model.
            Settings.Default.KeyboardGridLayout = null;
            return new Lazy<UserControl>(new KeyboardGridUserControl { DataContext = this });
        }

        public override void RefreshCollection()
        {
            // A keyboard that is gone from the refreshed collection is replaced by null, which
            // through the setter also drops the shown control; a keyboard that is still present is
            // set again, which SetValue treats as no change.
            SelectedKeyboard = Keyboards.Contains(SelectedKeyboard) ? SelectedKeyboard : null;
            KeyboardViewModel.RefreshCollection();
            base.RefreshCollection();
        }

        public override Entity GetSelected()
        {
            // The element picked inside the layout comes first; with none picked, the keyboard
            // itself is returned.
            return KeyboardViewModel.GetSelected() ?? SelectedKeyboard;
        }

        private void BuildDictionary()
        {
            userModels = new Dictionary<EDeviceType, Lazy<UserControl>>
            {
                {
                    EDeviceType.Dc3232, new Lazy<UserControl>(() => new DC3232UserControl { DataContext = KeyboardViewModel })
                },
                {
                    EDeviceType.D64, new Lazy<UserControl>(() => new D64UserControl { DataContext = KeyboardViewModel })
                },
                {
                    EDeviceType.DCWF, new Lazy<UserControl>(() => new DCWFUserControl { DataContext = KeyboardViewModel })
                },
                {
                    EDeviceType.ControlPanel, new Lazy<UserControl>(() => new DCFUserControl { DataContext = KeyboardViewModel })
                }
            };
        }

        /// <summary>
        /// True when IsLight is set, when the selection is a green or red button LED, or when it is
        /// anything other than a PublicLed, a green or red Key, or null. A Default key gives true,
        /// a PublicLed of another LED type gives false, and no selection gives false unless IsLight
        /// is set.
        /// </summary>
        public bool CanLightElement => IsLight || this.GetSelected() is PublicLed
        {
            Type: ELedType.ButtonGreen or ELedType.ButtonRed
        } || this.GetSelected() is not (PublicLed or Key { Type: EKeyType.Green or EKeyType.Red } or null);

        public void OnPrintExecuted(bool isBlack)
        {
            try
            {
                // A device type without a case prints nothing; any exception thrown while printing
                // is logged and not passed on.
                switch (SelectedKeyboard.Device.Type)
                {
                    case EDeviceType.Dc3232:
                        DC3232.PrintKeyboard(SelectedKeyboard, isBlack);
                        break;
                    case EDeviceType.D64:
                        D64.PrintKeyboard(SelectedKeyboard, isBlack);
                        break;
                    case EDeviceType.DCWF:
                        DCWF.PrintKeyboard(SelectedKeyboard, isBlack);
                        break;
                    case EDeviceType.ControlPanel:
                        DCF.PrintKeyboard(SelectedKeyboard, isBlack);
                        break;
                }
            }
            catch (Exception e)
            {
                App.Logger.Error(e);
            }
        }

        public bool CanPrintExecute(bool isBlack) => SelectedKeyboard != null;

        public void EditKeyboard()
        {
            // A false result means the dialog was dismissed, and nothing is changed.
            var (result, size, orientation) = elementService.EditKeyboardFont(SelectedKeyboard);
            if (!result) return;
            SelectedKeyboard.FontSize = size;
            SelectedKeyboard.Leds.ForEach(item => item.FontSize = size);
            // Only Default keys take the new size; keys of other types keep theirs, while every
            // LED and section follows.
            SelectedKeyboard.Keys.Where(item => item.Type == EKeyType.Default).ForEach(item => item.FontSize = size);
            SelectedKeyboard.Sections.ForEach(item => item.FontSize = size);
            SelectedKeyboard.Orientation = orientation;
            
            // Orientation is spread to the same set as the font size: all LEDs and sections, and
            // Default keys only.
            SelectedKeyboard.Leds.ForEach(item => item.Orientation = orientation);
            SelectedKeyboard.Keys.Where(item => item.Type == EKeyType.Default).ForEach(item => item.Orientation = orientation);
            SelectedKeyboard.Sections.ForEach(item => item.Orientation = orientation);
        }

        public bool CanEditKeyboard() => SelectedKeyboard != null;

        public void OnCopySettingsElementCommandExecuted()
        {
            // The device is stored rather than its keyboard; paste reads CopyDevice.Keyboard when
            // it runs.
            copyPasteDeviceService.CopyDevice = SelectedKeyboard.Device;
        }

        public bool CanCopySettingsElementViewCommandExecute()
        {
            return SelectedKeyboard != null;
        }

        public void OnPasteSettingsElementCommandExecuted()
        {
            KeyboardHelper.PasteKeyboardSettings(copyPasteDeviceService.CopyDevice.Keyboard, SelectedKeyboard);
        }

        public bool CanPasteSettingsElementCommandExecute()
        {
            // Settings move only between keyboards of the same device type, for example D64 onto
            // D64, and only once a device has been copied.
            return copyPasteDeviceService.CopyDevice != null &&
                   SelectedKeyboard != null &&
                   SelectedKeyboard.Device.Type == copyPasteDeviceService.CopyDevice.Type;
        }

       
        public void OnEditKeyboardElement()
        {
            elementService.EditKeyboardElement(SelectedKeyboard);
        }
        
        public bool CanEditKeyboardElement()
        {
            // ControlPanel keyboards are not offered element editing; with no selection the
            // pattern tests null and returns false.
            return SelectedKeyboard?.Device.Type is EDeviceType.Dc3232 or EDeviceType.D64 or EDeviceType.DCWF;
        }
    }
}
