/*
 * Tactic element kinds. Many Configurator names are aliases that share the values of Input, Output
 * and Block.
 */
namespace TallaRen.Vesta.Common.Enums;

public enum ETypeTacticElement
{
    Input = 0,
    Output = 1,
    Block = 2,

    // Used by the Configurator.
    Blocked = Block,
    LineIf = Input,
    LineStop = Block,
    LineThen = Output,
    Nf = 3,
    NfTfot = 4,
    OutputLocked = Block,
    OutputZone = Output,
    StartSignal = Input,
    Tfot = 5
}
