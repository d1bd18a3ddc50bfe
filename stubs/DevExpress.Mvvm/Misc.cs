// Stand-in for small non-visual DevExpress types (not served here): tree-list node change kinds, print margins and paper
// kinds, and the namespaces that files import without using anything from them.
namespace DevExpress.Data.TreeList
{
    public enum NodeChangeType
    {
        Add,
    }
}

namespace DevExpress.Drawing
{
    public class DXMargins
    {
        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; set; }

        public float Right { get; set; }

        public float Top { get; set; }

        public float Bottom { get; set; }
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind
    {
        A4,
    }
}

// Imported by files, nothing used from them.
namespace DevExpress.Data { internal static class NamespacePlaceholder { } }
namespace DevExpress.Mvvm.POCO { internal static class NamespacePlaceholder { } }
namespace DevExpress.Mvvm.Native { internal static class NamespacePlaceholder { } }
namespace DevExpress.Mvvm.DataAnnotations { internal static class NamespacePlaceholder { } }
