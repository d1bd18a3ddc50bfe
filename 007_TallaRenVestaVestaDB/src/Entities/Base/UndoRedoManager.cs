using System.Runtime.CompilerServices;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Vesta.DB.Entities.Base;

/// <summary>
/// Base of the section view models: properties set through <see cref="Set{T}"/> are recorded so
/// that they can be stepped back and forth. Recording stops while <see cref="IsBlockProcess"/> is
/// set (import, export), and <see cref="ClearHistory"/> forgets what was recorded.
/// </summary>
public abstract class UndoRedoManager : ViewModelBase
{
    private readonly Stack<(string Property, object? OldValue, object? NewValue)> undoStack = new();
    private readonly Stack<(string Property, object? OldValue, object? NewValue)> redoStack = new();
    private bool isReplaying;

    public static bool IsBlockProcess { get; set; }

    public bool CanUndo => undoStack.Count > 0;
    public bool CanRedo => redoStack.Count > 0;

    protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null!)
    {
        var oldValue = field;
        if (!SetProperty(ref field, value, propertyName)) return false;
        if (!IsBlockProcess && !isReplaying)
        {
            undoStack.Push((propertyName, oldValue, value));
            redoStack.Clear();
        }
        return true;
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
        Replay(step.Property, step.OldValue);
        redoStack.Push(step);
    }

    public void Redo()
    {
        if (redoStack.Count == 0) return;
        var step = redoStack.Pop();
        Replay(step.Property, step.NewValue);
        undoStack.Push(step);
    }

    private void Replay(string property, object? value)
    {
        isReplaying = true;
        try { GetType().GetProperty(property)?.SetValue(this, value); }
        finally { isReplaying = false; }
    }
}
