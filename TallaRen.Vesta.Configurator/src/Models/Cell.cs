namespace TallaRen.Vesta.Configurator.Models;

/// <summary>
/// One copied grid cell (row, field and value) put on the clipboard by the multi-cell copy.
/// </summary>
[Serializable]
internal sealed class Cell
{
    public int RowHandle { get; set; }

    public string FieldName { get; set; }

    public object Value { get; set; }
}
