/*
 * Represents a zone state change, either parsed from a raw frame or built from values, with
 * localized text and an Id per zone. The raw constructor decodes the address, the state and a
 * defect flag from fixed bytes, and ToString maps the state to a resource string.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Messages;

public sealed class ZoneMessage : Message
{
    /// <summary>
    /// Reads bytes 8 and 12, so the list needs at least 13 bytes or indexing throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public ZoneMessage(DateTime dateTime, int panelAddress, List<byte> message)
        : base(dateTime, panelAddress)
    {
        ZoneAddress = message[8];
        // The low five bits (0..31) hold the state, and a value not defined in EZoneState becomes
        // UnknownState. For example, byte 0x85 gives state value 5 and, from bit 7, IsDefect true;
        // bits 5 and 6 are ignored.
        State = Enum.IsDefined(typeof(EZoneState), message[12] & 0b00011111) ? (EZoneState)(message[12] & 0b00011111) : EZoneState.UnknownState;
        IsDefect = (message[12] & 0b10000000) != 0;
    }

    public ZoneMessage(DateTime dateTime, int panelAddress, int address, EZoneState state, bool isDefect)
        : base(dateTime, panelAddress)
    {
        ZoneAddress = address;
        State = state;
        IsDefect = isDefect;
    }

    public int ZoneAddress { get; set; }

    public EZoneState State { get; set; }

    public bool IsDefect { get; set; }

    public override string ToString()
    {
        return $"Зона {PanelAddress}.{ZoneAddress}, {GetStateString(State)}";
    }

    private static string GetStateString(EZoneState state)
    {
        // Paired states share one text, and UnknownState renders as empty. Any value missing from
        // this switch, which the value constructor does not rule out, throws
        // ArgumentOutOfRangeException from ToString.
        return state switch
        {
            EZoneState.Ok => Common.ResManager.OkZoneState,
            EZoneState.AutoOff => Common.ResManager.AutoOffState,
            EZoneState.AutoOn => Common.ResManager.AutoOnState,
            EZoneState.Attention => Common.ResManager.AttenState,
            EZoneState.Alarm => Common.ResManager.FireState,
            EZoneState.AlarmAutoOff => Common.ResManager.AlarmAutoOffState,
            EZoneState.PauseCountdown or EZoneState.PauseCountdown2 => Common.ResManager.PauseCountdownState,
            EZoneState.DelayCountdown or EZoneState.DelayCountdown2 => Common.ResManager.DelayCountdownState,
            EZoneState.StartFail or EZoneState.StartFail2 => Common.ResManager.StartFailState,
            EZoneState.StartSuccess or EZoneState.StartSuccess2 => Common.ResManager.StartSuccesState,
            EZoneState.Blocked => Common.ResManager.BlockZoneState,
            EZoneState.Init => Common.ResManager.InitState,
            EZoneState.Unknown => Common.ResManager.UndefinedState,
            EZoneState.NotUsed => Common.ResManager.NotPolledState,
            EZoneState.Activated => Common.ResManager.ActivatedState,
            EZoneState.NoActivated => Common.ResManager.NoActivatedState,
            EZoneState.StopStart or EZoneState.StopStart2 => Common.ResManager.StopStartState,
            EZoneState.UnknownState =>  string.Empty,
            _ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
        };
    }

    /// <summary>
    /// There is one Id per panel and zone pair; for example, panel 3, zone 17 gives Zone3.17.
    /// </summary>
    public override string Id => $"Zone{PanelAddress}.{ZoneAddress}";

}
