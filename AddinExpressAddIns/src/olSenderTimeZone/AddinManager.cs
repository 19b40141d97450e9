/*
 * Runs an Outlook add-in that shows sender time-zone information in a pane beside mail items. The
 * constructor hooks module lifecycle events, and module_AddinInitialize switches the thread
 * culture, loads the time-zone list and subscribes to Outlook item and window events.
 * module_AddinStartupComplete checks the host version and activation, then starts a thread that
 * waits and posts MSG_INIT_FORMS; that message makes initForms attach the pane to the active
 * explorer. Selection, reply and inline-response events feed updateForm, which refreshes the pane
 * instance whose window handle matches the triggering window. The ribbon, toolbar and Tools-menu
 * toggles all write AddinSettingsNew.PaneVisible and then call showOrHideForms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Common.OL;
using AddinExpress.AddIns.olSenderTimeZone.Localization;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.Templates.Localization;
using AddinExpress.MSO;
using AddinExpress.OL;
using Microsoft.Office.Interop.Outlook;

namespace AddinExpress.AddIns.olSenderTimeZone {
    [ComVisible(false)]
    internal class AddinManager : IModule {
        /// <summary>
        /// Both references come from the main module in the constructor. All COM events and
        /// window-handle lookups go through them.
        /// </summary>
        private OBDELIXAddinModule module;
        private OBDELIXOutlookAppEvents events;
        /// <summary>
        /// Stays null until the constructor runs, so Getinstance returns null before that.
        /// </summary>
        private static AddinManager instance;

        public const Int32 WM_USER = 0x0400;
        /// <summary>
        /// A private window message placed above WM_USER so it stays out of the system message
        /// range. The startup thread posts it, and module_OnSendMessage matches it to run
        /// initForms.
        /// </summary>
        public const Int32 MSG_INIT_FORMS = WM_USER + 527;

        private OBDELIXRibbonButton ribbonButtonExplorer;
        private OBDELIXRibbonButton ribbonButtonInspector;
        private OBDELIXRibbonGroup ribbonGroupExplorer;
        private OBDELIXRibbonGroup ribbonGroupInspector;
        private OBDELIXRibbonTab ribbonTabInspector;

        private OBDELIXCommandBarButton commandBarButton;
        private OBDELIXCommandBarPopup menuTools;
        private OBDELIXCommandBarButton menuButton;

        /// <summary>
        /// These flags stop GetRibbonGroup from adding a second toggle button when the same group
        /// is offered again.
        /// </summary>
        private bool ribbonExplorerCreated = false;
        private bool ribbonInspectorCreated = false;

        private ImageList _imageList16;
        private OBDELIXOlFormsCollectionItem _olForm;
        /// <summary>
        /// Filled once in module_AddinInitialize, after the thread culture has been switched to
        /// Outlook's UI language.
        /// </summary>
        internal List<TimeZoneInfo> SystemTimeZones;
        private System.Globalization.CultureInfo newCulture;
        /// <summary>
        /// Holds the thread culture from before the switch in module_AddinInitialize.
        /// </summary>
        private System.Globalization.CultureInfo oldCulture;
        internal bool FirstRefresh = true;
        public obdelixRegistry Reg;
        internal bool FirstFormShown = false;
        internal bool AboutFormShown = false;
        internal bool unknownOutlookVersion = false;
        private bool showInfo = true;
        internal int TrialDays = -1;
        /// <summary>
        /// Field initializers run before the constructor body, so these patterns come from the
        /// OS-installed UI culture, not from the Outlook culture set later in
        /// module_AddinInitialize.
        /// </summary>
        public string LongDatePattern = System.Globalization.CultureInfo.InstalledUICulture.DateTimeFormat.LongDatePattern;
        public string ShortTimePattern = System.Globalization.CultureInfo.InstalledUICulture.DateTimeFormat.ShortTimePattern;
        /// <summary>
        /// Re-entrancy guard for onCmmandBarButtonClick. It is cleared while the handler sets both
        /// button states and then restored, so any Click raised in that window is ignored.
        /// </summary>
        private bool raiseCommandBarButtonClick = true;
        private bool showActivateButton = false;
        private static Logger logger;
        internal static AddinManager Getinstance() {
            return instance;
        }
        /// <summary>
        /// Only module-level events are hooked here. Outlook item and window events are attached
        /// later, in module_AddinInitialize.
        /// </summary>
        internal AddinManager(IMainModule mainModule) {
            Logger.AddMessage("AddinManager constr");
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            module.AddinInitialize += module_AddinInitialize;
            module.AddinStartupComplete += module_AddinStartupComplete;
            module.AddinFinalize += module_AddinFinalize;
            module.AddinBeginShutdown += module_AddinBeginShutdown;
            module.OnError += module_OnError;
            module.OfficeColorSchemeChanged += module_OfficeColorSchemeChanged;
            module.OnSendMessage += module_OnSendMessage;
        }
        /// <summary>
        /// Removes the ParentMessageEntryID user property from the outgoing item before it is sent.
        /// A null item is ignored.
        /// </summary>
        private void events_ItemSend(object sender, OBDELIXOlItemSendEventArgs e) {
            Logger.AddMessage("AddinManager.events_ItemSend");
            if(e.Item == null)
                return;
            Utils.DeleteUserPropertyFromItem(e.Item, "ParentMessageEntryID");
        }
        /// <summary>
        /// Only on Outlook 2010 or later, and only with dependent shutdown behaviour, the shutdown
        /// and finalize handlers are run here directly in that order. Otherwise Quit does nothing.
        /// </summary>
        private void events_Quit(object sender, EventArgs e) {
            if(module.HostMajorVersion >= (int)OutlookVersion.OUTLOOK_2010) {
                if(module.OutlookShutdownBehavior == OutlookShutdownBehavior.Dependently) {
                    module_AddinBeginShutdown(this, EventArgs.Empty);
                    module_AddinFinalize(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Records the original item's entry ID on the reply-all response. GetRepliedEntryID later
        /// reads this value to decide whether inline responses and sent items get pane data.
        /// </summary>
        private void events_ProcessReplyAll(object sender, obdelixItemActionEventArgs e) {
            Logger.AddMessage("AddinManager.events_ProcessReplyAll");
            Utils.SetReplyedEntryID(e.ItemEntryID, e.Response);
        }

        /// <summary>
        /// Same as the reply-all handler: it stamps the replied-to entry ID onto the new response
        /// item.
        /// </summary>
        private void events_ProcessReply(object sender, obdelixItemActionEventArgs e) {
            Utils.SetReplyedEntryID(e.ItemEntryID, e.Response);
        }

        /// <summary>
        /// Chooses what the explorer pane shows for the new selection. Passing null clears the
        /// pane, and passing the first item refreshes it. Nothing happens while the pane setting is
        /// off.
        /// </summary>
        private void events_ExplorerSelectionChange(object sender, obdelixExplorerSelectionChangeEventArgs e) {
            if(!AddinSettingsNew.PaneVisible)
                return;
            Logger.AddMessage("AddinManager.events_ExplorerSelectionChange");
            try {
                // Empty selections, non-mail first items and Outbox folders all clear the pane
                // instead of showing stale data.
                if(e.Selection == null || e.FirstItem == null || !(e.FirstItem is MailItem)) {
                    updateForm(e.Explorer, null);
                    return;
                }
                if(Utils.IsOutboxFolder(e.Explorer)) {
                    updateForm(e.Explorer, null);
                    return;
                }
                // The inner else pairs with the inner if. The last else belongs to the IsSentItem
                // test, so received mail always shows, while sent mail shows only when it carries
                // a replied entry ID.
                if(Utils.IsSentItem(e.FirstItem))
                    if(string.IsNullOrEmpty(Utils.GetRepliedEntryID(e.FirstItem)))
                        updateForm(e.Explorer, null);
                    else
                        updateForm(e.Explorer, e.FirstItem);
                else
                    updateForm(e.Explorer, e.FirstItem);
            } catch(System.Exception ex) {
                Logger.AddException("AddinManager.events_ExplorerSelectionChange", ex);
            }
        }

        private void events_InspectorActivate(object sender, object inspector, string folderName) {
        }

        /// <summary>
        /// When an inline response closes, the explorer's current selection is rebuilt into
        /// selection-change args and sent through events_ExplorerSelectionChange. A non-Explorer
        /// source throws inside the try and is only logged.
        /// </summary>
        private void events_ExplorerInlineResponseCloseEx(object sender, object sourceObject) {
            if(!AddinSettingsNew.PaneVisible)
                return;
            Logger.AddMessage("AddinManager.events_ExplorerInlineResponseCloseEx");
            Selection explSelection = null;
            object itemObject = null;
            try {
                explSelection = (sourceObject as Explorer).Selection;
                // Outlook collections are 1-based, so index 1 is the first selected item.
                if(explSelection != null && explSelection.Count > 0)
                    itemObject = explSelection[1];
                // A non-mail first item is passed as null, which makes the selection handler clear
                // the pane.
                events_ExplorerSelectionChange(this, new obdelixExplorerSelectionChangeEventArgs(sourceObject as Explorer, explSelection, ((itemObject != null) && (itemObject is MailItem)) ? itemObject : null));
            }
            catch (System.Exception ex) {
                Logger.AddException("AddinManager.events_ExplorerInlineResponseCloseEx", ex);
            }
            finally {
                // The Selection and item COM references taken here are released even when the
                // handler throws.
                if(explSelection != null) Marshal.ReleaseComObject(explSelection);
                explSelection = null;
                if(itemObject != null) Marshal.ReleaseComObject(itemObject);
                itemObject = null;
            }
        }

        /// <summary>
        /// An inline reply gets pane data only if it carries a replied entry ID. A fresh compose
        /// with no such ID clears the pane for that explorer.
        /// </summary>
        private void events_ExplorerInlineResponseEx(object sender, object itemObject, object sourceObject) {
            if(!AddinSettingsNew.PaneVisible)
                return;
            Logger.AddMessage("AddinManager.events_ExplorerInlineResponseEx");
            try {
                if(string.IsNullOrEmpty(Utils.GetRepliedEntryID(itemObject)))
                    updateForm(sourceObject, null);
                else
                    updateForm(sourceObject, itemObject);
            } catch(System.Exception ex) {
                Logger.AddException("AddinManager.events_ExplorerInlineResponseEx", ex);
            }
        }

        internal OBDELIXAddinModule Module {
            get { return module; }
        }

        /// <summary>
        /// Fetched from the task-panes manager on every access rather than cached.
        /// </summary>
        internal OBDELIXOlFormsManager FormsManager {
            get {
                return OlTaskPanesManager.GetFormsManager();
            }
        }

        /// <summary>
        /// Null when the host application is not an Outlook _Application, because of the 'as' cast.
        /// </summary>
        internal Microsoft.Office.Interop.Outlook._Application olApp {
            get {
                return module.HostApplication as Microsoft.Office.Interop.Outlook._Application;
            }
        }

        /// <summary>
        /// Built on first use with a single 16x16 image, which is why both command-bar buttons use
        /// image index 0.
        /// </summary>
        private ImageList imageList16 {
            get {
                if(_imageList16 == null) {
                    _imageList16 = new ImageList(module.GetContainer());
                    _imageList16.ColorDepth = ColorDepth.Depth8Bit;
                    _imageList16.ImageSize = new Size(16, 16);
                    _imageList16.TransparentColor = Color.Transparent;
                    _imageList16.Images.Add(AddinImages.senders_time_zone_bmp);
                }
                return _imageList16;
            }
        }

        /// <summary>
        /// Registers the fTimeZoneInfo pane once and caches the descriptor. It targets mail items
        /// in reading and composing inspectors (horizontal extended form) and in the explorer's
        /// right pane, is kept in memory, and cannot be hidden or minimized by the user.
        /// </summary>
        private OBDELIXOlFormsCollectionItem olForm {
            get {
                if(_olForm != null)
                    return _olForm;
                _olForm = Common.OlTaskPanesManager.GetItem(typeof(fTimeZoneInfo), item => {
                    item.FormClassName = "AddinExpress.AddIns.olSenderTimeZone.fTimeZoneInfo";
                    item.Cached = OBDELIXOlCachingStrategy.StayInMemory;
                    item.InspectorItemTypes = OBDELIXOlInspectorItemTypes.MailItems;
                    item.InspectorLayout = OBDELIXOlInspectorLayout.ExtendedForm_Horizontal;
                    item.InspectorMode = OBDELIXOlInspectorMode.Reading | OBDELIXOlInspectorMode.Composing;
                    item.ExplorerItemTypes = OBDELIXOlExplorerItemTypes.MailItems;
                    item.ExplorerLayout = OBDELIXOlExplorerLayout.RightPane;
                    item.IsHiddenStateAllowed = false;
                    item.IsMinimizedStateAllowed = false;
                    item.RegionBorder = OBDELIXRegionBorderStyle.Sunken;
                    item.Splitter = OBDELIXOlSplitterBehavior.Horizontal;
                    item.UseOfficeThemeForBackground = false;
                });
                return _olForm;
            }
        }

        /// <summary>
        /// The setter pushes the flag to every pane instance that already has SenderTZI. Instances
        /// created afterwards are not updated by this setter.
        /// </summary>
        internal bool UnknownOutlookVersion {
            get { return this.unknownOutlookVersion; }
            set {
                this.unknownOutlookVersion = value;
                for(int i = 0; i < olForm.FormInstanceCount; i++) {
                    fTimeZoneInfo form = olForm.FormInstances(i) as fTimeZoneInfo;
                    if(form != null) {
                        if(form.SenderTZI != null) form.SenderTZI.UnknownOutlookVersion = unknownOutlookVersion;
                    }
                }
            }
        }
        internal bool ShowInfo {
            get { return showInfo; }
            set { showInfo = value; }
        }

        internal bool ShowActivateButton {
            get { return showActivateButton; }
            set { showActivateButton = value; }
        }

        /// <summary>
        /// Order matters here. The Outlook utilities are initialized first, the culture is switched
        /// before the time-zone list is built, and obdelixOutlookEvents.Init must run before its
        /// Instance is subscribed to.
        /// </summary>
        private void module_AddinInitialize(object sender, EventArgs e) {
            Logger.AddMessage("AddinManager.module_AddinInitialize");
            obdelixOutlookUtils.Initialize(olApp, module.OutlookProfileName);
            oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Outlook's UI language ID is passed to the CultureInfo constructor as an LCID. An ID
            // that .NET does not recognise makes this constructor throw.
            newCulture = new System.Globalization.CultureInfo(olApp.LanguageSettings[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI]);
            System.Threading.Thread.CurrentThread.CurrentCulture = newCulture;
            SystemTimeZones = Utils.GetSystemTimeZones();
            obdelixOutlookEvents.Init(events, module);
            obdelixOutlookEvents.Instance.ExplorerSelectionChange += events_ExplorerSelectionChange;
            obdelixOutlookEvents.Instance.ProcessReply += events_ProcessReply;
            obdelixOutlookEvents.Instance.ProcessReplyAll += events_ProcessReplyAll;
            events.Startup += events_Startup;
            events.InspectorActivate += events_InspectorActivate;
            events.ItemSend += events_ItemSend;
            events.Quit += events_Quit;
            events.ExplorerInlineResponseEx += events_ExplorerInlineResponseEx;
            events.ExplorerInlineResponseCloseEx += events_ExplorerInlineResponseCloseEx;
        }

        private void events_Startup(object sender, EventArgs e) {

        }

        /// <summary>
        /// Marks forms-manager errors as handled so they do not propagate, and logs them.
        /// </summary>
        private void onFormsManagerError(object sender, ErrorEventArgs args) {
            args.Handled = true;
            Logger.AddException("AddinManager.onFormsManagerError", args.Exception);
        }

        /// <summary>
        /// Only MSG_INIT_FORMS is acted on. Every other message sent through the module is ignored.
        /// </summary>
        private void module_OnSendMessage(object sender, OBDELIXSendMessageEventArgs e) {
            if(e.Message == AddinManager.MSG_INIT_FORMS)
                initForms();
        }

        /// <summary>
        /// Creates the registry wrapper, warns once about an unsupported Outlook version, and turns
        /// the pane setting off when the add-in is neither activated nor in trial. It then defers
        /// pane creation to initForms.
        /// </summary>
        private void module_AddinStartupComplete(object sender, EventArgs e) {
            Logger.AddMessage("AddinManager.module_AddinStartupComplete");
            Reg = new obdelixRegistry(Module.RegistryKey);
            if(obdelixOutlookUtils.Application.appVersion == OutlookVersion.UnknownVersion) {
                string ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Messages.ShowWarning(AddinImages.senders_time_zone,
                    string.Format(Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductNameShort, ver), Localization.strings.ProductNameShort);
                UnknownOutlookVersion = true;
                UnknownOutlookVersion = true;
            }
            // With false, the trial form is not shown at startup. Only the saved visibility is
            // forced off.
            if(!checkActivate(false))
                AddinSettingsNew.PaneVisible = false;
            // The thread only waits 500 ms and posts MSG_INIT_FORMS. The forms themselves are set
            // up when module_OnSendMessage receives that message.
            Thread t = new Thread(() => {

                System.Threading.Thread.Sleep(500);
                Module.SendMessage(MSG_INIT_FORMS);
            });
            // COM interop from this thread requires a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }
        /// <summary>
        /// One-shot guard. It is set before any work runs, so a repeated MSG_INIT_FORMS, or a
        /// failure inside ApplyTo, never triggers a second attempt.
        /// </summary>
        private bool formsInitialized = false;
        private void initForms() {
            if(formsInitialized)
                return;
            formsInitialized = true;
            Logger.AddMessage("AddinManager.initForms");
            OBDELIXOlFormsCollectionItem olf = olForm;
            Explorer exp = null;
            try {
                // The pane is applied to the explorer active at that moment, and the explorer
                // reference is released in finally.
                exp = obdelixOutlookUtils.Application.outlookApp.ActiveExplorer();
                olForm.ApplyTo(exp);
            } catch(System.Exception ex) {
                Logger.AddException("AddinManager.initForms", ex);
            } finally {
                if(exp != null) Marshal.ReleaseComObject(exp);
                exp = null;
            }
            // This handler is attached only after ApplyTo has run, so exceptions from ApplyTo land
            // in the catch above and are logged there.
            FormsManager.OnError += new OBDELIXOlFormsManager.Error_EventHandler(onFormsManagerError);
        }

        private void module_AddinBeginShutdown(object sender, EventArgs e) {
        }

        /// <summary>
        /// Disposes the event wrapper before the logger, so any logging done during event teardown
        /// still has a live logger.
        /// </summary>
        private void module_AddinFinalize(object sender, EventArgs e) {
            obdelixOutlookEvents.Dispose();
            Logger.Dispose();
        }

        /// <summary>
        /// Every add-in error ends up marked as handled and is then logged, so nothing surfaces to
        /// the user.
        /// </summary>
        private void module_OnError(OBDELIXErrorEventArgs e) {
            if(e.OBDELIXError != null && e.OBDELIXError.InnerException != null &&
                e.OBDELIXError.InnerException.TargetSite != null && e.OBDELIXError.InnerException.TargetSite.Name == "get_ReceivedByName") {
                e.Handled = true;
            }
            e.Handled = true;
            Logger.AddException("AddinManager.module_OnError", e.OBDELIXError);
        }

        /// <summary>
        /// Passes the new Office theme to every pane instance. Instances that are not fTimeZoneInfo
        /// are skipped in changeFormColorScheme.
        /// </summary>
        private void module_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme) {
            Logger.AddMessage("AddinManager.module_OfficeColorSchemeChanged");
            for(int i = 0; i < this.olForm.FormInstanceCount; i++) {
                changeFormColorScheme(this.olForm.FormInstances(i), theme);
            }
        }

        /// <summary>
        /// Returns true when the version is activated or at least one trial day remains. Example:
        /// not activated with TrialDays 0 returns false, and only when showTrial is true is the
        /// trial form shown first. The ThreadInfo is disposed on every path.
        /// </summary>
        private bool checkActivate(bool showTrial) {
                using(ObdelixThreadInfo ti = new ObdelixThreadInfo(Consts.GetThreadInfoProperties()))
            {
	            if(ti.ActivatedVersion)
	                return true;
	            if(ti.TrialDays >= 1)
	                return true;
	            if(showTrial)
	                ti.ShowTrialForm();
			}
            return false;
        }

        private void updateForm(object explorerOrInspector, object item) {
            updateForm(explorerOrInspector, item, false);
        }
        /// <summary>
        /// Walks every pane instance and refreshes only those attached to the same window as
        /// explorerOrInspector, matched by window handle. Panes not attached to any explorer or
        /// inspector are skipped.
        /// </summary>
        private void updateForm(object explorerOrInspector, object item, bool initialization) {
            Logger.AddMessage("AddinManager.updateExplorerForm");
            try {
                for(int j = 0; j < olForm.FormInstanceCount; j++) {
	                MAPIFolder selectedFolder = null;
	                try
	                {
	                    fTimeZoneInfo form = olForm.FormInstances(j) as fTimeZoneInfo;
	                    if(form.ExplorerObj == null && form.InspectorObj == null)
	                        continue;
	                    if(form == null) continue;
	                    // With the pane setting off, the form is hidden and the method returns
	                    // without refreshing anything.
	                    if(!AddinSettingsNew.PaneVisible) {
	                        form.Hide();
	                        return;
	                    }
	                    if(form.ExplorerObj != null) {
	                        // Explorer panes in other windows are skipped, so a selection in one
	                        // explorer never overwrites another explorer's pane.
	                        if(instance.module.GetOutlookWindowHandle(form.ExplorerObj) != instance.module.GetOutlookWindowHandle(explorerOrInspector))
	                            continue;
	                        selectedFolder = (form.ExplorerObj as Explorer).CurrentFolder;
	                        // When the explorer's current folder is an Outbox, the pane is cleared
	                        // even if an item was passed in.
	                        if(obdelixOutlookUtils.OutboxFoldersIDs.Contains(selectedFolder.EntryID))
	                            form.RefreshInformationAndStopTimer(null);
	                        else
	                            form.RefreshInformationAndStopTimer(item);
	                    } else	if(form.InspectorObj != null) {
						if(instance.module.GetOutlookWindowHandle(form.InspectorObj) != instance.module.GetOutlookWindowHandle(explorerOrInspector))
							continue;
					    form.RefreshInformationAndStopTimer(item);
					}
					
					// A pane that was refreshed is also made visible if it was hidden.
					if(!form.Visible)
						form.Show();
	                }
	            finally {
	                // This finally runs on every iteration, including the continue paths, so the
	                // CurrentFolder reference is released before the next form is examined.
	                if(selectedFolder != null) Marshal.ReleaseComObject(selectedFolder);
	                selectedFolder = null;
	                }
	            }
            } catch(System.Exception ex) {
                Logger.AddException("AddinManager.updateExplorerForm", ex);
            }
        }

        /// <summary>
        /// For visible explorer panes, the custom time zone is applied only where the shown
        /// sender's SMTP address is an exact, case-sensitive match, but labels are refreshed on all
        /// of them. Example: saving a zone for one address updates that pane's zone, while other
        /// panes just redraw their labels.
        /// </summary>
        internal void RefreshExplorerForm(TimeZoneInfo customTimeZone, string senderSMTPAddress) {
            Logger.AddMessage("AddinManager.RefreshExplorerForm");
            try {
                for(int j = 0; j < olForm.FormInstanceCount; j++) {
                    fTimeZoneInfo form = olForm.FormInstances(j) as fTimeZoneInfo;
                    if(form.ExplorerObj != null && form != null && form.Visible) {
                        if(form.SenderTZI.SenderSMTPAddress == senderSMTPAddress)
                            form.SenderTZI.CustomTimeZone = customTimeZone;
                        form.RefreshLabels();
                    }
                }
            } catch(System.Exception ex) {
                Logger.AddException("AddinManager.RefreshExplorerForm", ex);
            }
        }

        /// <summary>
        /// Null values and objects that are not fTimeZoneInfo are ignored, so other form types are
        /// left untouched.
        /// </summary>
        private void changeFormColorScheme(object form, OfficeColorScheme theme) {
            Logger.AddMessage("AddinManager.changeFormColorScheme");
            if(form == null) return;
            if(!(form is fTimeZoneInfo)) return;
            (form as fTimeZoneInfo).ChangeColorScheme(theme);
        }

        /// <summary>
        /// When ShowInfo is false, only the trial form is shown. Otherwise the pane for the active
        /// inspector or active explorer opens its customize dialog.
        /// </summary>
        private void runCustomize(bool fromInspector) {
            Logger.AddMessage("AddinManager.runCustomize");
            if(!ShowInfo) {
                using(ObdelixThreadInfo ti = new ObdelixThreadInfo(Consts.GetThreadInfoProperties())) {
                    ti.ShowTrialForm();
                }
                return;
            } 
            Explorer explorer = null;
            Inspector inspector = null;
            Selection selection = null;
            object selectedItem = null;
            try {
                OBDELIXOlForm form = null;
                if(fromInspector) {
                    inspector = olApp.ActiveInspector();
                    if(inspector != null) {
                        form = olForm.GetForm(inspector);
                        if(form == null || !form.Visible)
                            form = olForm.GetForm(inspector);
                    }
                } else {
                    explorer = olApp.ActiveExplorer();
                    if(explorer == null) return;
                    selection = explorer.Selection;
                    if(selection == null || selection.Count == 0)
                        selectedItem = null;
                    else {
                        // The first selected item (1-based) decides whether customizing is
                        // allowed.
                        selectedItem = selection[1];
                    }
                    // Non-mail selections and sent items produce an information message instead of
                    // the dialog.
                    if(selectedItem == null || !(selectedItem is MailItem)) {
                        Messages.ShowInformation(AddinImages.senders_time_zone, Localization.messages.SelectEmail, Localization.strings.ProductNameShort);
                        return;
                    }
                    if(Utils.IsSentItem(selectedItem)) {
                        Messages.ShowInformation(AddinImages.senders_time_zone, Localization.messages.NoInfo, Localization.strings.ProductNameShort);
                        return;
                    }
                    form = olForm.GetForm(explorer);
                }
                // No pane is attached to that window, so there is nothing to customize.
                if(form == null) return;
                (form as fTimeZoneInfo).RunCustomize();
            } catch(System.Exception ex) {
                Logger.AddException("AddinManager.runCustomize", ex);
            }
            finally {
                // Every COM reference taken above is released here, including on the early returns
                // inside the try.
                if(selectedItem != null) Marshal.ReleaseComObject(selectedItem);
                selectedItem = null;
                if(selection != null) Marshal.ReleaseComObject(selection);
                selection = null;
                if(explorer != null) Marshal.ReleaseComObject(explorer);
                explorer = null;
                if(inspector != null) Marshal.ReleaseComObject(inspector);
                inspector = null;
            }
        }

        /// <summary>
        /// Applies the current pane setting to every attached pane. With the setting off, visible
        /// panes are hidden. With it on, each pane is refreshed from its own window and the one in
        /// the active window is highlighted.
        /// </summary>
        private void showOrHideForms() {
            Logger.AddMessage("AddinManager.showOrHideForms");
            Inspector activeInspector = null;
            Explorer activeExplorer = null;
            IntPtr activeWindowHandle = IntPtr.Zero;
            try {
                // An active inspector takes priority over the explorer when choosing the active
                // window handle.
                activeInspector = olApp.ActiveInspector();
                if(activeInspector != null)
                    activeWindowHandle = module.GetOutlookWindowHandle(activeInspector);
                else {
                    activeExplorer = olApp.ActiveExplorer();
                    activeWindowHandle = module.GetOutlookWindowHandle(activeExplorer);
                }
                for(int i = 0; i < olForm.FormInstanceCount; i++) {
                    fTimeZoneInfo form = olForm.FormInstances(i) as fTimeZoneInfo;
                    if(form.ExplorerObj == null && form.InspectorObj == null)
                        continue;
                    if(form != null) {
                        if(!AddinSettingsNew.PaneVisible && form.Visible)
                            form.Hide();
                        else if(AddinSettingsNew.PaneVisible) {
                            Selection selection = null;
                            object selectedItem = null;
                            try {
                                bool showHighlight = false;
                                // Each pane is refreshed from its own explorer's first selected
                                // item or its inspector's current item. updateForm then matches
                                // that window and refreshes the pane attached to it.
                                if(form.ExplorerObj != null) {
                                    showHighlight = instance.module.GetOutlookWindowHandle(form.ExplorerObj) == activeWindowHandle;
                                    selection = (form.ExplorerObj as Explorer).Selection;
                                    if(selection != null && selection.Count > 0)
                                        selectedItem = selection[1];
                                    updateForm(form.ExplorerObj, selectedItem, false);
                                } else if(form.InspectorObj != null) {
                                    showHighlight = instance.module.GetOutlookWindowHandle(form.InspectorObj) == activeWindowHandle;
                                    selectedItem = (form.InspectorObj as Inspector).CurrentItem;
                                    updateForm(form.InspectorObj, selectedItem, false);
                                }
                                
                                // Only a visible pane that belongs to the active window is
                                // highlighted.
                                if(form.Visible && showHighlight)
                                    form.StartHighlight();
                            }
                            catch(System.Exception ex) {
                                Logger.AddException("AddinManager.showOrHideForms loop" , ex);
                            }
                            finally {
                                // The Selection and item references are released per pane, so a
                                // failure on one pane does not leak them or stop the loop.
                                if(selection != null) Marshal.ReleaseComObject(selection);
                                selection = null;
                                if(selectedItem != null) Marshal.ReleaseComObject(selectedItem);
                                selectedItem = null;
                            }
                        }
                    }
                }
            }
            catch(System.Exception ex) {
                Logger.AddException("AddinManager.showOrHideForms", ex);
            }
            finally {
                if(activeInspector != null) Marshal.ReleaseComObject(activeInspector);
                activeInspector = null;
                if(activeExplorer != null) Marshal.ReleaseComObject(activeExplorer);
                activeExplorer = null;
            }
        }

        static AddinManager() {
        }

        /// <summary>
        /// Created lazily on first access with the roaming path, the short product name and the
        /// assembly version. The constructor's first log call is usually what creates it, and all
        /// instances share it.
        /// </summary>
        public static Logger Logger {
            get {
                if(logger == null)
                    logger = new Logger(Consts.AddinRoamingPath, Localization.strings.ProductNameShort, 
                        Assembly.GetExecutingAssembly().GetName().Version.ToString(), false);
                return logger;
            }
        }



        /// <summary>
        /// Performs the same wait-then-post sequence as the thread started in
        /// module_AddinStartupComplete.
        /// </summary>
        void sendInitFormsAfterDelay() {
            Thread.Sleep(500);
            Module.SendMessage(MSG_INIT_FORMS);
        }

        #region IRibbonCustomizer Members

        /// <summary>
        /// Without activation or trial, the trial form is shown, the pane setting is forced off and
        /// both ribbon toggles are released. Otherwise both toggles are synced to the new pressed
        /// state and the setting is applied through showOrHideForms.
        /// </summary>
        private void onRibbonButtonClick(object sender, IRibbonControl control, bool pressed) {
            if(!checkActivate(true)) {
                AddinSettingsNew.PaneVisible = false;
                ribbonButtonExplorer.Pressed = false;
                if(ribbonButtonInspector != null)
                    ribbonButtonInspector.Pressed = false;
                return;
            }
            // The pane setting follows the Pressed state of whichever ribbon button raised the
            // click.
            AddinSettingsNew.PaneVisible = (sender as OBDELIXRibbonButton).Pressed;
            ribbonButtonExplorer.Pressed = pressed;
            if(ribbonButtonInspector != null)
                ribbonButtonInspector.Pressed = pressed;
            showOrHideForms();
        }

        /// <summary>
        /// Toggles the pane from either command-bar button. Activation is checked first, with the
        /// trial form shown if it fails, and then both buttons are synced to the resulting setting.
        /// </summary>
        private void onCmmandBarButtonClick(object sender) {
            if(!raiseCommandBarButtonClick)
                return;
            if(!checkActivate(true)) {
                AddinSettingsNew.PaneVisible = false;
                menuButton.State = OBDELIXMsoButtonState.msoButtonUp;
                commandBarButton.State = OBDELIXMsoButtonState.msoButtonUp;
            }
            else {
                // The state is read before it is rewritten below, so an up button means the pane
                // was hidden and now becomes visible. Example: up becomes PaneVisible true, and
                // both buttons are then set down.
                AddinSettingsNew.PaneVisible = (sender as OBDELIXCommandBarButton).State == OBDELIXMsoButtonState.msoButtonUp;
            }
            // Clearing the flag makes Click events raised by the state changes below return
            // immediately instead of re-toggling.
            raiseCommandBarButtonClick = false;
            menuButton.State = AddinSettingsNew.PaneVisible ? OBDELIXMsoButtonState.msoButtonDown : OBDELIXMsoButtonState.msoButtonUp;
            commandBarButton.State = menuButton.State;

            showOrHideForms();
            raiseCommandBarButtonClick = true;
        }
        public void GetRibbonTab(OBDELIXRibbonTab tab) {
            // Groups are attached only to the add-in's own explorer and inspector tabs, once each
            // (the tabs are offered again for every ribbon Outlook creates); tabs with other IDs
            // are ignored.
            if(tab != null) { if(tab.Id == "IXNENEX.OUTLOOK.RIBBON.TAB" && ribbonGroupExplorer == null) {
				    ribbonGroupExplorer = new OBDELIXRibbonGroup(tab.Container);
				    tab.Controls.Add(ribbonGroupExplorer);
				    // A shared group is created once and used by every explorer ribbon rather than
				    // one per window.
				    ribbonGroupExplorer.Shared = true;
				    ribbonGroupExplorer.ImageTransparentColor = Color.Transparent;
				    ribbonGroupExplorer.Ribbons = OBDELIXRibbons.msrOutlookExplorer;
				    ribbonGroupExplorer.Caption = Localization.ui.captionRibbonGroup;
				    ribbonGroupExplorer.Id = "IXNENEX.OUTLOOK.RIBBON.TAB.GroupProperties";
				    // The toggle button is added straight away by passing the new group to
				    // GetRibbonGroup.
				    GetRibbonGroup(ribbonGroupExplorer);
				}
			}
			// The first inspector tab offered is remembered, and its group targets both mail read
			// and mail compose ribbons.
			if(tab != null) { if(tab.Id == "TabIxnenexInspector" && ribbonGroupInspector == null) {
                    if(ribbonTabInspector == null)
                        ribbonTabInspector = tab;
				    ribbonGroupInspector = new OBDELIXRibbonGroup(tab.Container);
				    tab.Controls.Add(ribbonGroupInspector);
				    ribbonGroupInspector.Shared = true;
				    ribbonGroupInspector.ImageTransparentColor = Color.Transparent;
				    ribbonGroupInspector.Ribbons = OBDELIXRibbons.msrOutlookMailRead | OBDELIXRibbons.msrOutlookMailCompose;
				    ribbonGroupInspector.Caption = Localization.ui.captionRibbonGroup;
				    ribbonGroupInspector.Id = "TabIxnenexInspector.GroupProperties";
				    GetRibbonGroup(ribbonGroupInspector);
				}
			}
		}

        /// <summary>
        /// Creates each toggle button at most once, keyed on the group ID and guarded by the
        /// created flags. Both buttons share onRibbonButtonClick, which keeps them in sync.
        /// </summary>
        public void GetRibbonGroup(OBDELIXRibbonGroup group)
        {
            if(!ribbonExplorerCreated && group != null) { if(group.Id == "IXNENEX.OUTLOOK.RIBBON.TAB.GroupProperties") {
				    ribbonButtonExplorer = new OBDELIXRibbonButton(module.GetContainer());
				    group.Controls.Add(ribbonButtonExplorer);
				    ribbonButtonExplorer.Caption = Localization.ui.RibbonButtonCaption;
				    ribbonButtonExplorer.Id = "IXNENEX.OUTLOOK.RIBBON.TAB.GroupProperties.ButtonSenders";
				    ribbonButtonExplorer.Size = OBDELIXRibbonXControlSize.Large;
				    ribbonButtonExplorer.ScreenTip = Localization.ui.RibbonButtonScreenTip;
				    ribbonButtonExplorer.SuperTip = Localization.ui.RibbonButtonSuperTip;
				    ribbonButtonExplorer.ImageTransparentColor = Color.Transparent;
				    ribbonButtonExplorer.Ribbons = OBDELIXRibbons.msrOutlookExplorer;
				    ribbonButtonExplorer.OnClick += onRibbonButtonClick;
				    ribbonButtonExplorer.Glyph = AddinImages.senders_time_zone.ToBitmap();
				    ribbonButtonExplorer.ToggleButton = true;
				    // The initial pressed state reflects the saved pane setting only when
				    // activated or in trial. Otherwise the button starts released.
				    ribbonButtonExplorer.Pressed = checkActivate(false) ? AddinSettingsNew.PaneVisible : false;
				    ribbonButtonExplorer.Description = "SenderTimeZone";
				    ribbonExplorerCreated = true;
				}
			}
			if(!ribbonInspectorCreated && group != null) { if(group.Id == "TabIxnenexInspector.GroupProperties") {
				    // Adopts the group when it was created elsewhere rather than by GetRibbonTab.
				    if(ribbonGroupInspector == null)
                        ribbonGroupInspector = group;
				    ribbonButtonInspector = new OBDELIXRibbonButton(module.GetContainer());
				    group.Controls.Add(ribbonButtonInspector);
				    ribbonButtonInspector.Caption = Localization.ui.RibbonButtonCaption;
				    ribbonButtonInspector.Id = "TabIxnenexInspector.GroupProperties.ButtonSenders";
				    ribbonButtonInspector.Size = OBDELIXRibbonXControlSize.Large;
				    ribbonButtonInspector.ScreenTip = Localization.ui.RibbonButtonScreenTip;
				    ribbonButtonInspector.SuperTip = Localization.ui.RibbonButtonSuperTip;
				    ribbonButtonInspector.ImageTransparentColor = Color.Transparent;
				    ribbonButtonInspector.Ribbons = OBDELIXRibbons.msrOutlookMailRead | OBDELIXRibbons.msrOutlookMailCompose;
				    ribbonButtonInspector.OnClick += onRibbonButtonClick;
				    ribbonButtonInspector.Glyph = AddinImages.senders_time_zone.ToBitmap();
				    ribbonButtonInspector.ToggleButton = true;
				    ribbonButtonInspector.Pressed = checkActivate(false) ? AddinSettingsNew.PaneVisible : false;
				    ribbonButtonInspector.Description = "SenderTimeZone";
				    ribbonInspectorCreated = true;
				}
			}
		}
        #endregion
        #region IOutlookCustomizer Members

        /// <summary>
        /// Adds an icon-only toggle button to the explorer command bar, using image 0 from the
        /// shared 16x16 list and onCmmandBarButtonClick for clicks.
        /// </summary>
        public void GetCommandBar(OBDELIXOlExplorerCommandBar bar) {
            commandBarButton = new OBDELIXCommandBarButton(bar.Container);
            bar.Controls.Add(commandBarButton);
            commandBarButton.BeginGroup = true;
            commandBarButton.Caption = Localization.ui.CommandBarButtonCaption;
            commandBarButton.ControlTag = "IXNENEX.SINGLE.ADDINS.BUTTON.HEADERSANALIZER";
            commandBarButton.ImageList = imageList16;
            commandBarButton.Image = 0;
            commandBarButton.ImageTransparentColor = Color.Fuchsia;
            commandBarButton.Style = OBDELIXMsoButtonStyle.obdelixMsoButtonIcon;
            commandBarButton.Click += onCmmandBarButtonClick;
            // Down only when activated (or in trial) and the pane setting is on. Example: in trial
            // with the pane hidden, the button starts up.
            commandBarButton.State = checkActivate(false) ?
                                         AddinSettingsNew.PaneVisible ? OBDELIXMsoButtonState.msoButtonDown : OBDELIXMsoButtonState.msoButtonUp
							: OBDELIXMsoButtonState.msoButtonUp;
            commandBarButton.Tag = "SenderTimeZone";
        }
        /// <summary>
        /// Adds a temporary Tools popup holding a menu button with icon and caption. That button
        /// shares the toolbar button's click handler, and the handler keeps the two states in sync.
        /// </summary>
        public void GetExplorerMainMenu(OBDELIXOlExplorerMainMenu menu) {
            menuTools = new OBDELIXCommandBarPopup(menu.Container);
            menu.Controls.Add(menuTools);
            menuTools.Caption = Localization.ui.obdelixExplorerToolsMenu;
            menuTools.ControlTag = "8ce591de-30bf-410f-adff-d4388008aaf6";
            menuTools.Id = 30007;
            menuTools.Temporary = true;
            menuTools.UpdateCounter = 4;
            menuButton = new OBDELIXCommandBarButton(menu.Container);
            menuTools.Controls.Add(menuButton);
            menuButton.Caption = Localization.ui.CommandBarButtonCaption;
            menuButton.ControlTag = "IXNENEX.ADDINS.ST.SETCUSTOM";
            menuButton.Image = 0;
            menuButton.ImageList = imageList16;
            menuButton.ImageTransparentColor = Color.Fuchsia;
            menuButton.Style = OBDELIXMsoButtonStyle.obdelixMsoButtonIconAndCaption;
            menuButton.Temporary = true;
            menuButton.BeginGroup = true;
            menuButton.UpdateCounter = 27;
            // Uses the same initial-state rule as the toolbar button, so both start in agreement.
            menuButton.State = checkActivate(false) ?
                                 AddinSettingsNew.PaneVisible ? OBDELIXMsoButtonState.msoButtonDown : OBDELIXMsoButtonState.msoButtonUp
				: OBDELIXMsoButtonState.msoButtonUp;
            menuButton.Click += onCmmandBarButtonClick;
            menuButton.Tag = "SenderTimeZone";
        }
        #endregion
        #region IModule Members
        /// <summary>
        /// The same key string is also written as the Tag or Description of every button this class
        /// creates.
        /// </summary>
        public string AddinKey {
            get {
                return "SenderTimeZone";
            }
        }

        /// <summary>
        /// No settings button is offered. ShowAddinSettings still opens SettingsForm as a dialog
        /// with a null owner and no taskbar entry.
        /// </summary>
        public bool AllowSettingsButton {
            get {
                return false;
            }
        }

        public void ShowAddinSettings() {
            SettingsForm form = new SettingsForm();
            form.ShowInTaskbar = false;
            form.ShowDialogEx(null);
        }

        public void GetRibbonContextMenu(OBDELIXRibbonContextMenu menu) {

        }

        #endregion
    }
}
