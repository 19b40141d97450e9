/*
 * Outlook add-in module that sets up DevExpress skinning, builds its designer components and
 * creates an AddinManager that takes over the ribbon tabs and classic menus. When the add-in
 * initializes, the host's major version decides whether the main menu and the explorer command bar
 * are handed to the manager or the menu is kept out of the ribbon. Before each ribbon is created,
 * both tab captions are reloaded from localized resources and both tabs are passed to the manager.
 * Other code reaches the running module through CurrentInstance, OutlookApp, GetEvents and
 * Instance.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.olSenderTimeZone;

using AddinExpress.MSO;

namespace AddinExpress.AddIns.olSenderTimeZone
{
  [ProgId("olSenderTimeZone.AddinModule"), Guid("D61E62A6-859A-4992-BFFA-82E2DC8D4F97")]
  public class AddinModule : OBDELIXAddinModule, AddinExpress.AddIns.Common.IMainModule
  {
    #region AddinModule
    /// <summary>
    /// Created in the constructor only after InitializeComponent has run; each create method checks
    /// it for null before use.
    /// </summary>
    private AddinManager manager;
    private OBDELIXOutlookAppEvents outlookEvents;
    private OBDELIXRibbonTab ribbonTab;
    private OBDELIXRibbonTab ribbonTabInspector;
    private OBDELIXOlExplorerMainMenu obdelixOlExplorerMainMenu;
    private OBDELIXOlExplorerCommandBar obdelixOlExplorerCommandBar;
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
    public AddinModule()
    {
      System.Windows.Forms.Application.EnableVisualStyles();
      // The skin assembly is registered before the components are built, so its skins are known
      // when a skin name is picked below.
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);
      // This call is required by the AddIn Designer.
      InitializeComponent();
      
      // Replaces the "Blue_buttons" name set in InitializeComponent; it must come after that call
      // because defaultLookAndFeel is created there.
      defaultLookAndFeel.LookAndFeel.SkinName = DPIImages.SkinName;

      manager = new AddinManager(this);
      RegisterForAllUsers = false;
    }
    private IContainer components;

#region AddinDesignerGeneratedCode
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
      this.outlookEvents = new AddinExpress.MSO.OBDELIXOutlookAppEvents(this.components);
      this.ribbonTab = new AddinExpress.MSO.OBDELIXRibbonTab(this.components);
      this.ribbonTabInspector = new AddinExpress.MSO.OBDELIXRibbonTab(this.components);
      this.obdelixOlExplorerMainMenu = new AddinExpress.MSO.OBDELIXOlExplorerMainMenu(this.components);
      this.obdelixOlExplorerCommandBar = new AddinExpress.MSO.OBDELIXOlExplorerCommandBar(this.components);
      // 
      // defaultLookAndFeel
      // 
      this.defaultLookAndFeel.LookAndFeel.SkinName = "Blue_buttons";
      // 
      // outlookEvents
      // 
      this.outlookEvents.HandleEvents = new AddinExpress.MSO.OBDELIXOutlookAppEvents.HandledOutlookEvents(false, false);
      // 
      // ribbonTab
      // 
      this.ribbonTab.Caption = "IxneNex";
      this.ribbonTab.Id = "IXNENEX.OUTLOOK.RIBBON.TAB";
      this.ribbonTab.Ribbons = AddinExpress.MSO.OBDELIXRibbons.msrOutlookExplorer;
      this.ribbonTab.Shared = true;
      // 
      // ribbonTabInspector
      // 
      this.ribbonTabInspector.Caption = "IxneNex";
      this.ribbonTabInspector.Id = "TabIxnenexInspector";
      this.ribbonTabInspector.Ribbons = ((AddinExpress.MSO.OBDELIXRibbons)((AddinExpress.MSO.OBDELIXRibbons.msrOutlookMailRead | AddinExpress.MSO.OBDELIXRibbons.msrOutlookMailCompose)));
      this.ribbonTabInspector.Shared = true;
      // 
      // obdelixOlExplorerMainMenu
      // 
      this.obdelixOlExplorerMainMenu.CommandBarName = "Menu Bar";
      this.obdelixOlExplorerMainMenu.CommandBarTag = "d9ff0101-fa31-4c7a-93a5-833dc4b7a766";
      this.obdelixOlExplorerMainMenu.Temporary = true;
      this.obdelixOlExplorerMainMenu.UpdateCounter = 7;
      this.obdelixOlExplorerMainMenu.UseForRibbon = true;
      // 
      // obdelixOlExplorerCommandBar
      // 
      this.obdelixOlExplorerCommandBar.CommandBarName = "IxneNex Sender\'s Time Zone";
      this.obdelixOlExplorerCommandBar.CommandBarTag = "5b0c6f3e-2d84-4a61-9c1e-7f4a3b9d2e58";
      this.obdelixOlExplorerCommandBar.Temporary = true;
      this.obdelixOlExplorerCommandBar.UpdateCounter = 1;
      // 
      // Addin Express Global Options
      // 
      this.AddinName = "IxneNex Sender\'s Time Zone";
      this.Namespace = "Ixnenex";
      this.SupportedApps = AddinExpress.MSO.OBDELIXOfficeHostApp.ohaOutlook;
      this.AddinInitialize += (new AddinExpress.MSO.OBDELIXEvents_EventHandler(this.onAddinInitialize));
      this.AddinStartupComplete += (new AddinExpress.MSO.OBDELIXEvents_EventHandler(this.onAddinStartupComplete));
      this.OnRibbonBeforeCreate += new OBDELIXRibbonBeforeCreate_EventHandler(this.onRibbonBeforeCreate);

    } 
#endregion

    /// <summary>
    /// Creates the container lazily if InitializeComponent has not yet run, so callers always
    /// receive the same non-null container.
    /// </summary>
    public override IContainer GetContainer()
    {
      if (components == null)
      {
        components= new System.ComponentModel.Container();
      }
      return components;
    }

    /// <summary>
    /// Called during COM registration of the assembly; both registration hooks simply delegate to
    /// the base module.
    /// </summary>
    [ComRegisterFunctionAttribute]
    public static void AddinRegister(System.Type t)
    {
      OBDELIXAddinModule.OBDELIXRegister(t);
    }

    [ComUnregisterFunctionAttribute]
    public static void AddinUnregister(System.Type t)
    {
      OBDELIXAddinModule.OBDELIXUnregister(t);
    }

    public override void UninstallControls()
    {
      base.UninstallControls();
    }
    #endregion

    #region CurrentInstance

    /// <summary>
    /// Yields null when the running base instance is not an AddinModule.
    /// </summary>
    public static new AddinModule CurrentInstance
    {
      get { return OBDELIXAddinModule.CurrentInstance as AddinModule; }
    }

    #endregion

    #region Application object

    /// <summary>
    /// Yields null when the host is not an Outlook application object.
    /// </summary>
    public Microsoft.Office.Interop.Outlook._Application OutlookApp
    {
      get { return (this.HostApplication as Microsoft.Office.Interop.Outlook._Application); }
    }

    #endregion

    #region Events
    public OBDELIXOutlookAppEvents GetEvents()
    {
      return outlookEvents;
    }
    #endregion

    #region Instance

    public OBDELIXAddinModule Instance { get { return this; } }

    #endregion
    private void createExplorerMainMenu()
    {
      if (manager != null)
        manager.GetExplorerMainMenu(obdelixOlExplorerMainMenu);
    }
    private void createExplorerCommandBar()
    {
      if (manager != null)
        manager.GetCommandBar(obdelixOlExplorerCommandBar);
    }
    /// <summary>
    /// Runs on every OnRibbonBeforeCreate, so both tabs get the current localized caption before
    /// the manager receives them, overriding the designer captions.
    /// </summary>
    private void createRibbon()
    {
      #region Translation logic
      #region Translation data
      string obdelixIxnenexRibbonTab; // "IxneNex"
   
      #endregion

      obdelixIxnenexRibbonTab = AddinExpress.AddIns.olSenderTimeZone.Localization.ui.obdelixIxnenexRibbonTab;
      #endregion

      ribbonTab.Caption = obdelixIxnenexRibbonTab;
      ribbonTabInspector.Caption = obdelixIxnenexRibbonTab;

      if (manager != null)
      {
        manager.GetRibbonTab(ribbonTab);
        manager.GetRibbonTab(ribbonTabInspector);
      }
    }
    

    #region Event handlers
    private void onRibbonBeforeCreate(object sender, String ribbonId)
    {
       createRibbon();
    }
    private void onAddinInitialize(object sender, EventArgs e)
    {
      // Older Outlook gets the classic main menu and the explorer toolbar button. On later
      // versions the menu is kept out of the ribbon, so only the ribbon tab shows.
      if (this.HostMajorVersion < (int)AddinExpress.AddIns.Common.OL.OutlookVersion.OUTLOOK_2010) // below Outlook 2010
      {
        createExplorerMainMenu();
        createExplorerCommandBar();
      }
      else
      {
        // On this branch neither the menu nor the command bar is passed to the manager.
        this.obdelixOlExplorerMainMenu.UseForRibbon = false;
      }
    }
    private void onAddinStartupComplete(object sender, System.EventArgs e)
    {
      // Repeats the constructor's skin registration once startup has completed.
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);
    }
    #endregion
  }


}
