/*
 * Turns a device status report from a panel into a message and renders it as a one-line Russian
 * text. The raw-frame constructor takes the device address from byte 8 and splits byte 10 into a
 * five-bit state code and three flag bits. The other constructor copies the same values from a
 * Device element. ToString joins the panel and device address with the text GetStateString picks
 * from the state and, for the Ok state, from the flags. Id keys the message by panel and device
 * address.
 */
namespace TallaRen.Vesta.VestaSdk.Messages
{
    using System;
    using System.Collections.Generic;
    using TallaRen.Vesta.Common;
    using TallaRen.Vesta.VestaSdk.Elements;
    using TallaRen.Vesta.VestaSdk.Elements.State;

    public sealed class DeviceMessage : Message
    {
        public DeviceMessage(DateTime dateTime, int panelAddress, List<byte> message)
            : base(dateTime, panelAddress)
        {
            // The frame must hold at least 11 bytes, since indexes 8 and 10 are read; a shorter
            // list throws ArgumentOutOfRangeException.
            this.DeviceAddress = message[8];
            // Only the low five bits (mask 0x1F) carry the state, and a code with no EDeviceState
            // member becomes UnknownState. Example: byte 0x45 gives state code 0x05 and flag bits
            // 0x40.
            this.State = Enum.IsDefined(typeof(EDeviceState), message[10] & 0x1F)
                ? (EDeviceState)(message[10] & 0x1F)
                : EDeviceState.UnknownState;
            // The high three bits keep their positions and are not shifted down. The result is
            // cast without any check against the defined flag members.
            this.Flag = (EDeviceFlag)(message[10] & 0xE0);
        }

        public DeviceMessage(DateTime dateTime, Device device)
            : base(dateTime, device.PanelAddress)
        {
            this.DeviceAddress = device.Address;
            // A null state or flag on the device falls back to the enum's zero value.
            this.State = device.State.GetValueOrDefault();
            this.Flag = device.Flag.GetValueOrDefault();
        }

        public int DeviceAddress { get; set; }

        public EDeviceState State { get; set; }

        public EDeviceFlag Flag { get; set; }

        /// <summary>
        /// Example: panel 2, device 15 gives "Device2.15", because nameof yields the bare type
        /// name.
        /// </summary>
        public override string Id => $"{nameof(Device)}{this.PanelAddress}.{this.DeviceAddress}";
        public override string ToString()
        {
            return $"Устройство {this.PanelAddress}.{this.DeviceAddress}, {this.GetStateString()}";
        }

        private string GetStateString()
        {
            // In the Ok state the flags decide the text, checked in the order Defect, Atten,
            // Alarm, so a device with both Defect and Alarm set reads as a defect. Every other
            // state maps straight to its own resource string.
            switch (this.State)
            {
                case EDeviceState.Ok:
                    if (this.Flag.HasFlag(EDeviceFlag.Defect))
                    {
                        return ResManager.DefectState;
                    }

                    if (this.Flag.HasFlag(EDeviceFlag.Atten))
                    {
                        return ResManager.AttenState;
                    }

                    if (this.Flag.HasFlag(EDeviceFlag.Alarm))
                    {
                        return ResManager.AlarmState;
                    }

                    if (this.Flag == 0)
                    {
                        return ResManager.OkState;
                    }

                    // Some flag bits are set, but none of Defect, Atten or Alarm, so no text is
                    // produced.
                    return string.Empty;
                case EDeviceState.NotConnect: return ResManager.NotConnectState;
                case EDeviceState.Dust: return ResManager.DustState;
                case EDeviceState.BadNet: return ResManager.BadNetState;
                case EDeviceState.BadNetCs: return ResManager.BadNetCsState;
                case EDeviceState.BadNetBrake: return ResManager.BadNetBrakeState;
                case EDeviceState.Test: return ResManager.TestState;
                case EDeviceState.PreDust: return ResManager.PreDustState;
                case EDeviceState.ReRequest: return ResManager.ReRequestState;
                case EDeviceState.ExitActive: return ResManager.ExitActiveState;
                case EDeviceState.ExitOff: return ResManager.ExitOffState;
                case EDeviceState.Bad: return ResManager.BadState;
                case EDeviceState.Block: return ResManager.BlockState;
                case EDeviceState.UnknownType: return ResManager.UnknownTypeState;
                case EDeviceState.Init: return ResManager.InitState;
                case EDeviceState.FireIp: return ResManager.FireIpState;
                case EDeviceState.Alarm: return ResManager.AlarmState;
                case EDeviceState.NoPower: return ResManager.NoPowerState;
                case EDeviceState.FailAddress: return ResManager.FailAddressState;
                case EDeviceState.UnknownProtocol: return ResManager.UnknownProtocolState;
                case EDeviceState.DoesntWork: return ResManager.DoesntWork;
                case EDeviceState.Undefined: return ResManager.UndefinedState;
                case EDeviceState.CodeState: return ResManager.CodeStateState;
                case EDeviceState.NotPolled: return ResManager.NotPolledState;
                case EDeviceState.UnknownState: return ResManager.UnknownState;
                // States not listed above yield an empty string, so ToString ends with a trailing
                // separator.
                default: return string.Empty;
            }
        }
    }
}
