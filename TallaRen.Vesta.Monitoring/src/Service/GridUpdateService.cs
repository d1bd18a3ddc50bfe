using TallaRen.Vesta.Monitoring.Service.Interfaces;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;

namespace TallaRen.Vesta.Monitoring.Service
{
    /// <summary>
    /// Batched refresh of the grid the service is attached to.
    /// </summary>
    internal sealed class GridUpdateService : ServiceBase, IGridUpdateService
    {
        private DataControlBase Grid => (DataControlBase)AssociatedObject;

        public void BeginDataUpdate() => Grid.BeginDataUpdate();

        public void EndDataUpdate() => Grid.EndDataUpdate();

        public void RefreshData() => Grid.RefreshData();
    }
}
