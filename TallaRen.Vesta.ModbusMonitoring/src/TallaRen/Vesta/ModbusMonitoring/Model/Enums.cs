/*
 * Defines the state codes that Register decodes from values read back. Panel states are bit flags,
 * while zone and device states are single codes. EType says what kind of object a register points
 * to.
 */
using System;
using System.ComponentModel.DataAnnotations;

using TallaRen.Vesta.Common;

namespace TallaRen.Vesta.ModbusMonitoring.Model
{
    /// <summary>
    /// Each member is a separate bit, so one panel value can carry several states at once. Register
    /// tests them with HasFlag; for example, 2049 is FireState plus IsLossMainPowerState.
    /// </summary>
    [Flags]
    public enum EPanelState
    {
        FireState = 1,
        StartState = 2,
        StopState = 4,
        AutoOffPanelState = 8,
        AttenState = 16,
        ShortCircuitLine1State = 32,
        ShortCircuitLine2State = 64,
        BreakLineState = 128,
        LeakeLineState = 256,
        NotConnectRS1State = 512,
        NotConnectRS2State = 1024,
        IsLossMainPowerState = 2048,
        IsLossReservePowerState = 4096,
        DefectState = 8192,
        BlockState = 16384,
        OkState = 32768
    }

    /// <summary>
    /// Zone codes stay below 64 because Register compares them with the value masked by 0x003F. The
    /// numbering is not contiguous: 1 to 13, then 30, 32, 34 and 35.
    /// </summary>
    public enum EZoneState
    {
        //автоматика отключена
        AutoOffState = 1,
        /// <summary>
        /// The Russian comments on the other members give their meaning; this one has none.
        /// </summary>
        AutoOnState = 2,
        //Атен
        AttenState = 3,
        //Пожар
        FireState = 4,
        //Авариное отключение
        AlarmAutoOffState = 5,
        //Пауза до старта
        PauseCountdownState = 6,
        //Задержка до старта
        DelayCountdownState = 7,
        //Неуспешный старт
        StartFailState = 8,
        //Успешный старт
        StartSuccesState = 9,
        //БЛОК
        BlockZoneState = 10,
        //инициализация
        InitState = 11,
        //активированная
        ActivatedState = 12,
        //неактивированная
        NoActivatedState = 13,
        //норма
        OkZoneState = 32,
        //не опрашивалось
        NotPolledState = 30,
        //не подключено
        NoLinkPanel = 34,
        //зона неизвестна
        UnknownZoneState = 35
    }

    /// <summary>
    /// Device codes also stay within the low six bits Register checks. Codes 21 to 28 have no
    /// member and fall to Register's default case.
    /// </summary>
    public enum EDeviceState
    {
        NotConnectState = 1,
        DustState = 2,
        BadNetState = 3,
        BadNetCsState = 4,
        BadNetBrakeState = 5,
        TestState = 6,
        PreDustState = 7,
        ReRequestState = 8,
        ExitActiveState = 9,
        ExitOffState = 10,
        BadState = 11,
        BlockState = 12,
        UnknownTypeState = 13,
        InitState = 14,
        FireIpState = 15,
        AlarmState = 16,
        NoPowerState = 17,
        FailAddressState = 18,
        UnknownProtocolState = 19,
        DoesntWork = 20,
        UndefinedState = 29,
        CodeStateState = 30,
        NotPolledState = 31,
        OkState = 32,
        AttenState = 33,
        NoLinkPanel = 34
    }

    /// <summary>
    /// Display captions come from ResManager resources. None is 0, which is also the default Type
    /// of a new Register.
    /// </summary>
    internal enum EType
    {
        [Display(Name = nameof(ResManager.No), ResourceType = typeof(ResManager))]
        None,
        [Display(Name = nameof(ResManager.RootDevice), ResourceType = typeof(ResManager))]
        Panel,
        [Display(Name = nameof(ResManager.RayAndGroup), ResourceType = typeof(ResManager))]
        Zone,
        [Display(Name = nameof(ResManager.Device), ResourceType = typeof(ResManager))]
        Device
    }
}
