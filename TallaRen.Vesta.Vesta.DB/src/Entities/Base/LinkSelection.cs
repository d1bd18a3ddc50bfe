using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace TallaRen.Vesta.Vesta.DB.Entities.Base;

/// <summary>
/// The stored links of one kind (an element's entries, exits, fire zones, protection zones or
/// access keys) as the edit dialogs and the keyboards section pick them: read from the links when
/// asked for; what a grid adds, removes or clears through <see cref="IList"/> is added to or removed
/// from the links as well. Picks of another type go on to <c>others</c>, the selection of another
/// list of links, where there is one.
/// </summary>
public sealed class LinkSelection<T> : List<object>, IList where T : class
{
    private readonly List<T> links;
    private readonly Func<T, bool> isOfKind;
    private readonly IList? others;

    public LinkSelection(List<T> links, Func<T, bool> isOfKind, IList? others = null)
        : base(links.Where(isOfKind).Concat(others?.Cast<object>() ?? []))
    {
        this.links = links;
        this.isOfKind = isOfKind;
        this.others = others;
    }

    /// <summary>The links of the kind become the picks; links of other kinds stay.</summary>
    public static void Replace(List<T> links, Func<T, bool> isOfKind, IEnumerable<object> picks)
    {
        var kept = picks.OfType<T>().Distinct().ToList();
        links.RemoveAll(item => isOfKind(item));
        links.AddRange(kept);
    }

    /// <summary>
    /// The links of the kind as picks that a grid sees change: what it adds, removes or clears is added to or removed
    /// from the links, so links made elsewhere since the picks were read stay.
    /// </summary>
    public static ObservableCollection<object> Observe(List<T> links, Func<T, bool> isOfKind)
    {
        var picks = new ObservableCollection<object>(links.Where(isOfKind));
        picks.CollectionChanged += (_, change) =>
        {
            if (change.Action == NotifyCollectionChangedAction.Reset)
                links.RemoveAll(item => isOfKind(item));
            change.OldItems?.OfType<T>().ToList().ForEach(item => links.Remove(item));
            links.AddRange(change.NewItems?.OfType<T>().Where(item => !links.Contains(item)).ToList() ?? []);
        };
        return picks;
    }

    int IList.Add(object? value)
    {
        if (value is not T link)
            others?.Add(value);
        else if (!links.Contains(link))
            links.Add(link);
        Add(value!);
        return Count - 1;
    }

    void IList.Remove(object? value)
    {
        if (value is T link)
            links.Remove(link);
        else
            others?.Remove(value);
        Remove(value!);
    }

    void IList.Clear()
    {
        links.RemoveAll(item => isOfKind(item));
        others?.Clear();
        Clear();
    }
}

/// <summary>Which link a picked logical element is: entries and exits are device links, fire and protection zones zone links.</summary>
public static class LinkKind
{
    public static bool Entry(LogicalElement item) => item.Device is not ExitDevice;
    public static bool Exit(LogicalElement item) => item.Device is ExitDevice;
    public static bool FireZone(LogicalElement item) => item.Group == null;
    public static bool ProtectionZone(LogicalElement item) => item.Group != null;
}
