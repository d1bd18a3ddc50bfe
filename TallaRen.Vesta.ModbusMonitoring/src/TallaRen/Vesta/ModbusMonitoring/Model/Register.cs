/*
 * Models one mapped register pair. WriteValue encodes which panel, zone or device the register
 * points to, and ReadValue holds the state read back for it. Setting WriteValue decodes Type,
 * PanelAddress and Address through CalcType, and CalcValue rebuilds WriteValue from them. Setting
 * ReadValue runs GetStatus, which turns the code into State text and a priority index that picks
 * StateColor. Properties notify only on real change, which also keeps the Type, WriteValue and
 * ReadValue setters from repeating their side effects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;

using TallaRen.Vesta.Common;

namespace TallaRen.Vesta.ModbusMonitoring.Model;

internal sealed class Register : INotifyPropertyChanged
{
    /// <summary>
    /// The number is offset into two address blocks: number 5 gives write register 40005 and read
    /// register 50005. The ushort cast wraps once 50000 + number passes 65535.
    /// </summary>
    public Register(int number)
    {
        Number = number;
        WriteNumber = (ushort)(40000 + number);
        ReadNumber = (ushort)(50000 + number);
        // The backing fields are set directly, so the initial empty state and white color raise no
        // events.
        state = string.Empty;
        stateColor = StatusPriority[0];
    }

    private int number;

    public int Number
    {
        get => number;
        set => SetField(ref number, value);
    }

    private ushort writeNumber;

    public ushort WriteNumber
    {
        get => writeNumber;
        set => SetField(ref writeNumber, value);
    }

    private ushort writeValue;

    public ushort WriteValue
    {
        get => writeValue;
        set
        {
            // An equal value returns early, so decoding runs only on a real change.
            if (!SetField(ref writeValue, value))
                return;

            // CalcType sets Type, and the Type setter writes default addresses. CalcType then
            // overwrites them with the decoded ones, so its values are what remain.
            CalcType(WriteValue);
        }
    }

    private ushort readNumber;

    public ushort ReadNumber
    {
        get => readNumber;
        set => SetField(ref readNumber, value);
    }

    /// <summary>
    /// These flags compare the raw ReadValue, not the masked code. A zone value with bit 0x0080
    /// set, such as 129, therefore reads as not auto-off, delayed or blocked.
    /// </summary>
    public bool IsAutoOff => Type == EType.Zone && ReadValue == 1;

    /// <summary>
    /// Matches zone code 6, which is PauseCountdownState in EZoneState.
    /// </summary>
    public bool IsDelayed => Type == EType.Zone && ReadValue == 6;

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this is true for a device reading 12 or a zone reading
    /// 10.
    /// </summary>
    public bool IsBlocked => Type == EType.Device && ReadValue == 12 || Type == EType.Zone && ReadValue == 10;

    private ushort readValue;

    public ushort ReadValue
    {
        get => readValue;
        set
        {
            if (!SetField(ref readValue, value))
                return;

            // Text and color are recomputed together from the new value, so they always describe
            // the same code.
            var (State, priorityId) = GetStatus();
            this.State = State;
            StateColor = StatusPriority[priorityId];
            
            // The three flags are computed from ReadValue and have no setters, so their change is
            // announced here.
            OnPropertyChanged(nameof(IsDelayed));
            OnPropertyChanged(nameof(IsBlocked));
            OnPropertyChanged(nameof(IsAutoOff));
        }
    }

    private EType type;

    public EType Type
    {
        get => type;
        set
        {
            if (!SetField(ref type, value))
                return;

            // Fills in default addresses for the new kind: a panel gets panel 1 and no address,
            // while zones and devices get panel 1, address 1. WriteValue is not rebuilt here;
            // CalcValue does that.
            switch (Type)
            {
                // Unreachable for the four defined members; it covers casts of other integers to
                // EType.
                default:
                    return;
                case EType.None:
                    PanelAddress = null;
                    Address = null;
                    return;
                case EType.Panel:
                    PanelAddress = 1;
                    Address = null;
                    return;
                case EType.Zone:
                case EType.Device:
                    PanelAddress = 1;
                    Address = 1;
                    return;
            }
        }
    }

    /// <summary>
    /// Null means the address does not apply to the current Type, as with None.
    /// </summary>
    private int? panelAddress;

    public int? PanelAddress
    {
        get => panelAddress;
        set => SetField(ref panelAddress, value);
    }

    private int? address;

    public int? Address
    {
        get => address;
        set => SetField(ref address, value);
    }

    private string state;

    public string State
    {
        get => state;
        set => SetField(ref state, value);
    }

    private SolidColorBrush stateColor;

    public SolidColorBrush StateColor
    {
        get => stateColor;
        set => SetField(ref stateColor, value);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void CalcType(ushort value)
    {
        // Checks run in order and the first match wins. This branch takes 0, 64–256, 16384–33024
        // and everything above 46079; for example, 100 and 20000 both give None.
        if (value is 0 or >= 64 and <= 256 or > 16383 and <= 33024 or > 46079)
        {
            Type = EType.None;
            PanelAddress = null;
            Address = null;
            return;
        }

        // 1–63 is a panel number; for example, 5 gives panel 5 and no address.
        if (value is <= 63 and > 0)
        {
            Type = EType.Panel;
            PanelAddress = value;
            Address = null;
            return;
        }

        // Earlier checks already took 0–256, so this covers 257–16383. The value splits into panel
        // = value / 256 and address = remainder. For example, 513 gives panel 2, address 1, so
        // devices land on panels 1–63.
        if (value is <= 16383 and >= 0)
        {
            Type = EType.Device;
            PanelAddress = value / 256;
            Address = value - PanelAddress * 256;
            return;
        }

        // Only 33025–46079 reach this point. 32768 is removed before splitting, so 33025 gives
        // panel 1, address 1, and the highest value gives panel 51, address 255.
        Type = EType.Zone;
        PanelAddress = (value - 32768) / 256;
        Address = value - 32768 - PanelAddress * 256;
    }

    public void CalcValue()
    {
        // This is the inverse of CalcType. A device encodes as panel*256 + address, and a zone
        // adds 32768; for example, zone panel 2, address 3 gives 512 + 3 + 32768 = 33283. Null
        // addresses count as 0. If the result differs from the current value, the WriteValue
        // setter runs CalcType, so Type and the addresses are re-derived from the encoded number.
        WriteValue = Type switch
        {
            EType.None => 0,
            EType.Device => (ushort)(PanelAddress.GetValueOrDefault() * 256 + Address.GetValueOrDefault()),
            EType.Zone => (ushort)(PanelAddress.GetValueOrDefault() * 256 + Address.GetValueOrDefault() + 32768),
            EType.Panel => (ushort)PanelAddress.GetValueOrDefault(),
            _ => WriteValue
        };
    }

    /// <summary>
    /// GetStatus returns an index 0–8 into this table. Because this is an expression-bodied
    /// property, every read builds a new dictionary and new brushes.
    /// </summary>
    private static Dictionary<int, SolidColorBrush> StatusPriority => new()
    {
        //ничего не известно
        { 0, new(Color.FromRgb(255, 255, 255)) },
        //Не опрашивалось
        { 1, new(Color.FromRgb(120, 120, 120)) },
        //норма
        { 2, new(Color.FromRgb(0, 255, 0)) },
        //БЛОК
        { 3, new(Color.FromRgb(0, 150, 255)) },
        //неисправность
        { 4, new(Color.FromRgb(255, 255, 0)) },
        //БАК 1 КС
        { 5, new(Color.FromRgb(155, 120, 0)) },
        //атенюация
        { 6, new(Color.FromRgb(255, 140, 0)) },
        //пожар
        { 7, new(Color.FromRgb(255, 0, 0)) },
        //пуск
        { 8, new(Color.FromRgb(255, 0, 255)) }
    };

    private (string State, int priorityId) GetStatus()
    {
        var priorityId = 0;

        // A zero reading on a typed register means nothing has been reported yet. It gives
        // priority 0 before any type-specific decoding.
        if (ReadValue == 0 && Type != EType.None)
            return (ResManager.NoInformationState, priorityId);

        string state;
        switch (Type)
        {
            case EType.None:
                return (string.Empty, 0);
            case EType.Device:
                // Only the low six bits form the device code. For example, 76 (64 + 12) masks to
                // 12, BlockState, priority 3.
                switch (ReadValue & 0x003F)
                {
                    case (int)EDeviceState.NotConnectState:
                        return (ResManager.NotConnectState, 1);
                    case (int)EDeviceState.DustState:
                        return (ResManager.DustState, 4);
                    case (int)EDeviceState.BadNetState:
                        return (ResManager.BadNetState, 4);
                    case (int)EDeviceState.BadNetCsState:
                        return (ResManager.BadNetCsState, 4);
                    case (int)EDeviceState.BadNetBrakeState:
                        return (ResManager.BadNetBrakeState, 4);
                    case (int)EDeviceState.TestState:
                        return (ResManager.TestState, 4);
                    case (int)EDeviceState.PreDustState:
                        return (ResManager.PreDustState, 6);
                    case (int)EDeviceState.ReRequestState:
                        return (ResManager.ReRequestState, 7);
                    case (int)EDeviceState.ExitActiveState:
                        return (ResManager.ExitActiveState, 8);
                    case (int)EDeviceState.ExitOffState:
                        return (ResManager.ExitOffState, 2);
                    case (int)EDeviceState.BadState:
                        return (ResManager.BadState, 4);
                    case (int)EDeviceState.BlockState:
                        return (ResManager.BlockState, 3);
                    case (int)EDeviceState.UnknownTypeState:
                        return (ResManager.UnknownTypeState, 4);
                    case (int)EDeviceState.InitState:
                        return (ResManager.InitState, 0);
                    case (int)EDeviceState.FireIpState:
                        return (ResManager.FireIpState, 7);
                    case (int)EDeviceState.AlarmState:
                        return (ResManager.AlarmState, 7);
                    case (int)EDeviceState.NoPowerState:
                        return (ResManager.NoPowerState, 4);
                    case (int)EDeviceState.FailAddressState:
                        return (ResManager.FailAddressState, 4);
                    case (int)EDeviceState.UnknownProtocolState:
                        return (ResManager.UnknownProtocolState, 0);
                    case (int)EDeviceState.DoesntWork:
                        return (ResManager.DoesntWork, 4);
                    case (int)EDeviceState.UndefinedState:
                        return (ResManager.UndefinedState, 0);
                    case (int)EDeviceState.CodeStateState:
                        return (ResManager.CodeStateState, 0);
                    case (int)EDeviceState.NotPolledState:
                        return (ResManager.NotPolledState, 0);
                    case (int)EDeviceState.OkState:
                        return (ResManager.OkState, 2);
                    case (int)EDeviceState.AttenState:
                        return (ResManager.AttenState, 7);
                    case (int)EDeviceState.NoLinkPanel:
                        return (ResManager.NoLinkPanel, 1);
                    default:
                        // Codes without a case, such as 21–28, fall here with white priority 0.
                        return (ResManager.NoInformationState, 0);
                }
            case EType.Zone:
                // A zone code with no case leaves an empty text and priority 0.
                state = string.Empty;
                // The low six bits hold the zone code; bit 0x0080 is read separately below as a
                // defect flag.
                switch (ReadValue & 0x003F)
                {
                    case (int)EZoneState.AutoOffState:
                        state = ResManager.AutoOffState;
                        priorityId = 3;
                        break;
                    case (int)EZoneState.AutoOnState:
                        state = ResManager.AutoOnState;
                        priorityId = 2;
                        break;
                    case (int)EZoneState.AttenState:
                        state = ResManager.AttenState;
                        priorityId = 6;
                        break;
                    case (int)EZoneState.FireState:
                        state = ResManager.FireState;
                        priorityId = 7;
                        break;
                    case (int)EZoneState.AlarmAutoOffState:
                        state = ResManager.AlarmAutoOffState;
                        priorityId = 8;
                        break;
                    case (int)EZoneState.PauseCountdownState:
                        state = ResManager.PauseCountdownState;
                        priorityId = 8;
                        break;
                    case (int)EZoneState.DelayCountdownState:
                        state = ResManager.DelayCountdownState;
                        priorityId = 8;
                        break;
                    case (int)EZoneState.StartFailState:
                        state = ResManager.StartFailState;
                        priorityId = 8;
                        break;
                    case (int)EZoneState.StartSuccesState:
                        state = ResManager.StartSuccesState;
                        priorityId = 8;
                        break;
                    case (int)EZoneState.BlockZoneState:
                        state = ResManager.BlockZoneState;
                        priorityId = 3;
                        break;
                    case (int)EZoneState.InitState:
                        state = ResManager.InitState;
                        priorityId = 0;
                        break;
                    case (int)EZoneState.ActivatedState:
                        state = ResManager.ActivatedState;
                        priorityId = 7;
                        break;
                    case (int)EZoneState.NoActivatedState:
                        state = ResManager.NoActivatedState;
                        priorityId = 2;
                        break;
                    case (int)EZoneState.NotPolledState:
                        state = ResManager.NotPolledState;
                        priorityId = 0;
                        break;
                    case (int)EZoneState.OkZoneState:
                        state = ResManager.OkZoneState;
                        priorityId = 2;
                        break;
                    case (int)EZoneState.NoLinkPanel:
                        state = ResManager.NoLinkPanel;
                        priorityId = 1;
                        break;
                    case (int)EZoneState.UnknownZoneState:
                        state = ResManager.UnknownZoneState;
                        priorityId = 0;
                        break;
                }

                // Without bit 0x0080, the plain zone state is returned.
                if ((ReadValue & 0x0080) == 0)
                    return (state, priorityId);

                // The defect text is appended after the zone text. For example, 160 (128 + 32)
                // gives the OK zone text followed by the defect text.
                state = $"{state}, {ResManager.DefectState}";

                // Priorities below 5 become 4, so a defect outranks normal, blocked or unpolled.
                // States of 5 and above, such as fire at 7, keep theirs.
                if (priorityId < 5)
                    priorityId = 4;

                return (state, priorityId);
            case EType.Panel:
#pragma warning disable CA1416
                // A reading of exactly 1, which is the FireState bit alone, is reported as no link
                // and not as fire.
                if (ReadValue == 1)
                    return (ResManager.NoLinkPanel, 1);

                var states = new List<string>();

                // Flags are tested from lowest bit to highest, and each one found appends its text
                // in that order.
                if (((EPanelState)ReadValue).HasFlag(EPanelState.FireState))
                {
                    states.Add(ResManager.FireState);
                    // FireState, StartState and StopState assign their priority outright. Every
                    // later flag only raises it to at least its own level, so 9 (fire plus
                    // auto-off) stays at 7.
                    priorityId = 7;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.StartState))
                {
                    states.Add(ResManager.StartState);
                    priorityId = 8;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.StopState))
                {
                    states.Add(ResManager.StopState);
                    priorityId = 8;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.AutoOffPanelState))
                {
                    states.Add(ResManager.AutoOffPanelState);
                    priorityId = priorityId > 3 ? priorityId : 3;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.AttenState))
                {
                    states.Add(ResManager.AttenState);
                    priorityId = priorityId > 6 ? priorityId : 6;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.ShortCircuitLine1State))
                {
                    states.Add(ResManager.ShortCircuitLine1State);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.ShortCircuitLine2State))
                {
                    states.Add(ResManager.ShortCircuitLine2State);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.BreakLineState))
                {
                    states.Add(ResManager.BreakLineState);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.LeakeLineState))
                {
                    states.Add(ResManager.LeakeLineState);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.NotConnectRS1State))
                {
                    states.Add(ResManager.NotConnectRS1State);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.NotConnectRS2State))
                {
                    states.Add(ResManager.NotConnectRS2State);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.IsLossMainPowerState))
                {
                    states.Add(ResManager.IsLossMainPowerState);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.IsLossReservePowerState))
                {
                    states.Add(ResManager.IsLossReservePowerState);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.DefectState))
                {
                    states.Add(ResManager.DefectState);
                    priorityId = priorityId > 4 ? priorityId : 4;
                }

                if (((EPanelState)ReadValue).HasFlag(EPanelState.BlockState))
                {
                    states.Add(ResManager.BlockState);
                    priorityId = priorityId > 3 ? priorityId : 3;
                }
#pragma warning restore CA1416
                // No flag matched: this includes a value carrying only the OkState bit, 32768,
                // since that bit has no check. It yields the OK text at priority 2.
                return states.Any() ? (string.Join(", ", states), priorityId) : (ResManager.OkState, 2);
            default:
                return (string.Empty, 0);
        }
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new(propertyName));

    private bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        // Equal values return false without notifying, which lets the setters above skip their
        // follow-up work.
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;

        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    public void Clear()
    {
        // WriteValue is cleared first so Type is None before ReadValue resets. ReadValue then
        // gives an empty state and white, but only if its value actually changes.
        WriteValue = 0;
        ReadValue = 0;
    }
}
