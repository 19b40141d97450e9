using AddinExpress.MSO;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// Implemented by each add-in's manager: its key, its settings dialog, and the ribbon and
    /// command bar controls it adds to the containers the module hands it.
    /// </summary>
    public interface IModule
    {
        string AddinKey { get; }

        bool AllowSettingsButton { get; }

        void ShowAddinSettings();

        void GetRibbonContextMenu(OBDELIXRibbonContextMenu menu);

        void GetRibbonTab(OBDELIXRibbonTab tab);

        void GetRibbonGroup(OBDELIXRibbonGroup group);

        void GetCommandBar(OBDELIXOlExplorerCommandBar bar);

        void GetExplorerMainMenu(OBDELIXOlExplorerMainMenu menu);
    }
}
