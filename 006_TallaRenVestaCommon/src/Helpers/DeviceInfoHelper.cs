using System.Collections.Generic;
using TallaRen.Vesta.Common.Autogenerate;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.Helpers;

/// <summary>
/// The catalogue: what each device type is and may hold.
/// </summary>
public static class DeviceInfoHelper
{
    public static readonly Dictionary<EDeviceType, IDeviceInfo> DeviceInfos = new()
    {
        { EDeviceType.AMC1_42, new AMC1_42() },
        { EDeviceType.AMC1_42Entry1, new AMC1_42Entry1() },
        { EDeviceType.AMC1_42Entry2, new AMC1_42Entry2() },
        { EDeviceType.Display_Combo, new Display_Combo() },
        { EDeviceType.Display_Combo_Ex, new Display_Combo_Ex() },
        { EDeviceType.Display_Ex, new Display_Ex() },
        { EDeviceType.Display_RGB, new Display_RGB() },
        { EDeviceType.Vesta_FDM, new Vesta_FDM() },
        { EDeviceType.Vesta_S, new Vesta_S() },
        { EDeviceType.Vesta_ST, new Vesta_ST() },
        { EDeviceType.Vesta_T, new Vesta_T() },
    };
}
