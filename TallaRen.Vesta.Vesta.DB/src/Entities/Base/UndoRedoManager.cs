using System.Runtime.CompilerServices;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Vesta.DB.Entities.Base;

/// <summary>
/// Base of the section view models: properties set through <see cref="Set{T}"/>, and the edits that
/// the section's grids and trees report through <see cref="RecordEdit"/>, are recorded so that they
/// can be stepped back and forth. Recording stops while <see cref="IsBlockProcess"/> is set (import,
/// export), and <see cref="ClearHistory"/> forgets what was recorded.
/// </summary>
public abstract class UndoRedoManager : ViewModelBase
{
    private readonly Stack<(object Target, string Field, object? OldValue, object? NewValue)> undoStack = new();
    private readonly Stack<(object Target, string Field, object? OldValue, object? NewValue)> redoStack = new();
    private bool isReplaying;

    public static bool IsBlockProcess { get; set; }

    public bool CanUndo => undoStack.Count > 0;
    public bool CanRedo => redoStack.Count > 0;

    protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null!)
    {
        var oldValue = field;
        if (!SetProperty(ref field, value, propertyName)) return false;
        RecordEdit(this, propertyName, oldValue, value);
        return true;
    }

    /// <summary>
    /// Records an edit of a row of a grid or tree: the row, its field (a path such as "Ray.Address"),
    /// and the values before and after.
    /// </summary>
    protected void RecordEdit(object target, string field, object? oldValue, object? newValue)
    {
        if (IsBlockProcess || isReplaying || Equals(oldValue, newValue)) return;
        undoStack.Push((target, field, oldValue, newValue));
        redoStack.Clear();
    }

    public virtual void ClearHistory()
    {
        undoStack.Clear();
        redoStack.Clear();
    }

    public void Undo()
    {
        if (undoStack.Count == 0) return;
        var step = undoStack.Pop();
        Replay(step.Target, step.Field, step.OldValue);
        redoStack.Push(step);
    }

    public void Redo()
    {
        if (redoStack.Count == 0) return;
        var step = redoStack.Pop();
        Replay(step.Target, step.Field, step.NewValue);
        undoStack.Push(step);
    }

    private void Replay(object target, string field, object? value)
    {
        isReplaying = true;
        try
        {
            var names = field.Split('.');
            foreach (var name in names[..^1])
                target = target?.GetType().GetProperty(name)?.GetValue(target)!;
            target?.GetType().GetProperty(names[^1])?.SetValue(target, value);
        }
        finally { isReplaying = false; }
    }
}
