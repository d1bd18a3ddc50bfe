/*
 * Works out which font size and orientation to preload into the keyboard edit form from the
 * keyboard's elements. The constructor picks the element set by device type and takes the first
 * element's value as the reference. It keeps that value only when every other compared element
 * agrees with it, and otherwise leaves the property null to mark mixed values. The setters go
 * through SetValue, so the view sees any change.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    internal class EditKeyboardViewModel : ViewModelBase
    {
        public EditKeyboardViewModel(Keyboard keyboard)
        {
            // Device types without a case here leave both FontSize and Orientation null.
            switch (keyboard.Device.Type)
            {
                case EDeviceType.KeysLeds:
                {
                    // First() throws InvalidOperationException when Leds is empty, so this case
                    // assumes at least one LED.
                    var expectedFontSize = keyboard.Leds.First().FontSize;
                    FontSize = keyboard.Leds.All(item => Equals(item.FontSize, expectedFontSize)) ? expectedFontSize : null;
                    var expectedOrientation = keyboard.Leds.First().Orientation;
                    Orientation = keyboard.Leds.All(item => Equals(item.Orientation, expectedOrientation)) ? expectedOrientation : null;
                }
                break;
                case EDeviceType.Sensors:
                case EDeviceType.Keys:
                {
                    var expectedFontSize = keyboard.Leds.First().FontSize;
                    // For these types, radio keys must also match the first LED's value. For
                    // example, LEDs at 8 and a radio key at 9 give null, while keys of other types
                    // are ignored.
                    FontSize = keyboard.Leds.All(item => Equals(item.FontSize, expectedFontSize)) &&
                               keyboard.Keys.Where(item => item.Type == EKeyType.Radio).All(item => Equals(item.FontSize, expectedFontSize))
                        ? expectedFontSize
                        : null;
                    var expectedOrientation = keyboard.Leds.First().Orientation;
                    Orientation = keyboard.Leds.All(item => Equals(item.Orientation, expectedOrientation)) &&
                                  keyboard.Keys.Where(item => item.Type == EKeyType.Radio).All(item => Equals(item.Orientation, expectedOrientation))
                        ? expectedOrientation
                        : null;
                }
                break;
                case EDeviceType.Indicator:
                {
                    // Indicators are compared by their sections rather than LEDs, and First()
                    // needs at least one section.
                    var expectedFontSize = keyboard.Sections.First().FontSize;
                    FontSize = keyboard.Sections.All(item => Equals(item.FontSize, expectedFontSize)) ? expectedFontSize : null;
                    var expectedOrientation = keyboard.Sections.First().Orientation;
                    Orientation = keyboard.Sections.All(item => Equals(item.Orientation, expectedOrientation)) ? expectedOrientation : null;
                }
                break;
            }
        }

        public double? FontSize { get => fontSize; set => SetValue(ref fontSize, value); }

        public EOrientation? Orientation { get => orientation; set => SetValue(ref orientation, value); }

        /// <summary>
        /// Each read builds a fresh list of the selectable sizes, from 6 to 11 in steps of 0.5.
        /// </summary>
        public ObservableCollection<double> FontSizes => new() { 6, 6.5, 7, 7.5, 8, 8.5, 9, 9.5, 10, 10.5, 11 };

        private double? fontSize;
        private EOrientation? orientation;
    }
}
