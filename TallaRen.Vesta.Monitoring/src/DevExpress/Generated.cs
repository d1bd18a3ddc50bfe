/*
 * Module initializer that runs once when the assembly loads, before any other code in it. It
 * registers a trial licence entry with the DevExpress licence provider for the grid and editor
 * control types listed. EditorBrowsable(Never) hides it from editor completion.
 */
namespace DevExpress {
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using DevExpress.Utils.About;

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class Generated {
        [ModuleInitializer]
        internal static void Init() {
            DXLicenseProvider.SetTrial(
                "T137928852000000000",
                new [] {
                    "DevExpress.Xpf.Grid.TreeListControl, DevExpress.Xpf.Grid.v23.2, Version=23.2.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a",
                    "DevExpress.Xpf.Editors.CheckEdit, DevExpress.Xpf.Core.v23.2, Version=23.2.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a",
                    "DevExpress.Xpf.Editors.BaseEdit, DevExpress.Xpf.Core.v23.2, Version=23.2.3.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a"
                }
            );
        }
    }
}
