/*
 * Builds a landscape A4 printable report with one detail section per root panel, each wrapped in
 * FireZonePanelReport. The constructor builds the panel list. When the window loads, OnLoaded
 * takes the header and detail templates from the window's resources, sets the detail count,
 * attaches CreateDetail and builds the document. The count and handler must be set before
 * CreateDocument, because building the document asks CreateDetail for each index.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

using DevExpress.Drawing.Printing;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;

namespace TallaRen.Vesta.Configurator.ViewModels.Reports;

internal sealed class FireZoneReportsViewModel : ViewModelBase
{
    #region Fields

    /// <summary>
    /// The page settings are fixed when the view model is created.
    /// </summary>
    private SimpleLink categoryLink = new()
    {
        PaperKind = DXPaperKind.A4,
        Margins = new (60f, 60f, 100f, 60f),
        Landscape = true
    };

    #endregion Fields

    #region Constructors

    public FireZoneReportsViewModel(IRepositoryManager manager)
    {
        Panels = [];
        // The manager's Panels are the root panels, each one a Panel.
        manager.Panels.ForEach(item => Panels.Add(new FireZonePanelReport(item as Panel)));
    }

    #endregion Constructors

    #region Properties

    public ObservableCollection<FireZonePanelReport> Panels { get; }

    public SimpleLink CategoryLink
    {
        get => categoryLink;
        set => SetProperty(ref categoryLink, value);
    }

    public ICommand OnLoadedCommand => new DelegateCommand<RoutedEventArgs>(OnLoaded);

    #endregion Properties

    #region Private Methods

    private void OnLoaded(RoutedEventArgs e)
    {
        // Only a ThemedWindow source supplies the templates. From any other source, no document is
        // built.
        if (e.Source is not ThemedWindow window)
        {
            return;
        }

        CategoryLink.ReportHeaderTemplate = (DataTemplate) window.Resources["HeaderTemplate"];
        CategoryLink.DetailTemplate = (DataTemplate) window.Resources["DetailTemplate"];
        CategoryLink.DetailCount = Panels.Count;
        CategoryLink.DocumentName = Common.ResManager.Panels;
        CategoryLink.CreateDetail += CreateDetail;
        // The document is built only now that the templates, the detail count and the handler are
        // in place.
        CategoryLink.CreateDocument(true);
    }

    private void CreateDetail(object sender, CreateAreaEventArgs e)
    {
        // The detail index runs from 0 to DetailCount - 1. With three panels, the indices 0, 1 and
        // 2 bind Panels[0], Panels[1] and Panels[2].
        e.Data = Panels[e.DetailIndex];
    }

    #endregion Private Methods
}
