/*
 * Event recording a panel's change: old and new state sets, current alarm, defect and blocked
 * counts, and old and new values of each power, access, configuration and RS link flag.
 */
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.VestaSdk.Event
{
    public sealed class PanelEvent : Event
    {
        public byte Address { get; set; }
        public uint Serial { get; set; }
        public EPanelState OldStates { get; set; }
        public EPanelState NewStates { get; set; }
        public int AlarmCount { get; set; }
        public int DefectCount { get; set; }
        public int BlockedCount { get; set; }
        /// <summary>
        /// Each Old flag is nullable and each New flag is not, so a null Old means no earlier value
        /// was given, while the New value is always present.
        /// </summary>
        public bool? IsLossMainPowerOld { get; set; }
        public bool IsLossMainPowerNew { get; set; }
        public bool? IsLossReservePowerOld { get; set; }
        public bool IsLossReservePowerNew { get; set; }
        public bool? IsAccessLevel2Old { get; set; }
        public bool IsAccessLevel2New { get; set; }
        public bool? IsWriteConfigOld { get; set; }
        public bool IsWriteConfigNew { get; set; }
        /// <summary>
        /// The configuration-error flag carries only one value, with no old and new pair.
        /// </summary>
        public bool IsConfigHasError { get; set; }
        public bool? IsLossConnectRS1Old { get; set; }
        public bool IsLossConnectRS1New { get; set; }
        public bool? IsLossConnectRS2Old { get; set; }
        public bool IsLossConnectRS2New { get; set; }
        public bool? PowerOnOld { get; set; }
        public bool PowerOnNew { get; set; }
        public string TextForLoaded { get; set; } = string.Empty;
    }
}
