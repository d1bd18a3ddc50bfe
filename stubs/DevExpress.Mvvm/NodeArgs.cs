// Stand-in for DevExpress.Mvvm.Xpf NodeSortArgs / NodeFilterArgs / NodeSummaryArgs (DevExpress MVVM, not served here):
// the data the tree list hands to sort, filter and summary commands, and the result the command writes back.
namespace DevExpress.Mvvm.Xpf;

public class NodeSortArgs
{
    public string FieldName { get; set; }

    public object FirstItem { get; set; }

    public object SecondItem { get; set; }

    public object FirstValue { get; set; }

    public object SecondValue { get; set; }

    /// <summary>Comparison result; null keeps the default order.</summary>
    public int? Result { get; set; }
}

public class NodeFilterArgs
{
    public object Item { get; set; }

    public bool DefaultVisibility { get; set; }

    /// <summary>Visibility chosen by the command; null keeps DefaultVisibility.</summary>
    public bool? Visible { get; set; }
}

public class NodeSummaryArgs
{
    public object SummaryItem { get; set; }

    public object TotalValue { get; set; }
}
