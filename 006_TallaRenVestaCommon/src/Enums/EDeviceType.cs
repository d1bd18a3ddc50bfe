namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// The kinds of device a configuration holds. Only a dictionary key and compared by name.
/// </summary>
public enum EDeviceType
{
    AMC1_42,
    AMC1_42Entry1,
    AMC1_42Entry2,
    DCWF,
    Display,
    DisplayLight,
    DisplaySection,
    DisplaySound,
    DisplayScript1,
    DisplayScript2,
    DisplayScript3,
    DisplayScript4,
    DisplayScript5,
    DisplayScript6,
    DisplayScript7,
    DisplayScript8,
    DisplayScript9,
    DisplayScript10,
    Display_Combo,
    Display_Combo_Ex,
    Display_Ex,
    Display_RGB,
    Display_RGB_Ex,
    FP_01D,
    Vesta_FDM,
    Vesta_S,
    Vesta_ST,
    Vesta_T
}
