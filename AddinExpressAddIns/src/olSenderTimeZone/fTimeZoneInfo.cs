/*
 * Drives an Outlook pane that shows a mail sender's local time, built on the OBDELIXOlForm base
 * with either an explorer or an inspector attached. Before each show, on_OBDELIXBeforeFormShow
 * creates a fresh SenderTimeZoneInfo from the inline response, the selection or the inspector
 * item; for an unsent draft it uses the replied-to original. It then runs the one-time activation
 * check, renders RefreshLabels and starts a ten-second timer that keeps the time current. Outside
 * callers push later selection changes through RefreshInformationAndStopTimer. Layout is
 * recomputed by changeSizes on the UI thread, sometimes after a short delay. Shared state lives in
 * SenderTZI, the sent* strings read by the label painter, and flags on the AddinManager singleton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.OL;
using AddinExpress.MSO;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.ObdelixControls;
using AddinExpress.AddIns.ObdelixControls.Picker;
using AddinExpress.AddIns.Seller;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.Templates.CustomControls;
using AddinExpress.AddIns.Styles;
using AddinExpress.AddIns.Styles.Controls;
using AddinExpress.AddIns.Styles.Painters;
using AddinExpress.AddIns.Utility;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using AddinExpress.Extensions;
using AddinExpress.AddIns.olSenderTimeZone.Localization;
using Exception = System.Exception;

namespace AddinExpress.AddIns.olSenderTimeZone
{
	[ComVisible(false)]
	public partial class fTimeZoneInfo : AddinExpress.OL.OBDELIXOlForm
	{
		#region privates
		/// <summary>
		/// Created on the first click of the time button and reused afterwards, so its event
		/// handlers are attached only once.
		/// </summary>
		private CustomPopupWithTitle popupTimeZones;
		/// <summary>
		/// Replaced on every BeforeFormShow, with the previous instance destroyed first. It is null
		/// until the first show that is not hidden, and it is destroyed in Dispose.
		/// </summary>
		internal SenderTimeZoneInfo SenderTZI;
		/// <summary>
		/// Created in on_OBDELIXBeforeFormShow. The refresh paths stop it and start it again around
		/// their work.
		/// </summary>
		private System.Windows.Forms.Timer timeZoneRefreshInfoTimer;
		/// <summary>
		/// These three strings are set only by the data branch of RefreshLabels and are read only
		/// by onLabelSent_Paint. In the other branches they keep their old values, but the label is
		/// hidden then.
		/// </summary>
		private string sentText;
		private string sentDate;
		private string sentZone;
		/// <summary>
		/// Proxy to the AddinManager singleton, so every pane reads the same flag.
		/// FirstFormShownDoWork sets it false when the version is not working or the trial has run
		/// out.
		/// </summary>
		private bool showInfo { get { return AddinManager.Getinstance().ShowInfo; } set{ AddinManager.Getinstance().ShowInfo = value; }}
		private bool unknownOutlookVersion { get { return AddinManager.Getinstance().UnknownOutlookVersion; } }
		#endregion
		#region style
		/// <summary>
		/// Unscaled base font for the time button's additional caption; setDPI asks CachedFonts for
		/// its scaled copy.
		/// </summary>
		private Font additionalTitleFont = new Font("Segoe UI", 9f, FontStyle.Bold);
		#endregion
		
		/// <summary>
		/// The order matters: controls must exist before applyLanguage sets their texts. setDPI
		/// then replaces the designer size and images, and the color scheme is applied last so it
		/// overrides the designer colors.
		/// </summary>
		public fTimeZoneInfo()
		{
			InitializeComponent();
			applyLanguage();
			this.RelocateDPIManually(true, true);
			setDPI();
						
			this.ChangeColorScheme(OBDELIXAddinModule.CurrentInstance.OfficeColorScheme);
		}
		#region application
		/// <summary>
		/// Layout is suspended while the DPI-dependent sizes and images change. changeSizesAsync
		/// recomputes positions about 50 ms later on the UI thread, after ResumeLayout has run.
		/// </summary>
		protected override void OnADXDPIChanged(int dpi, float dpiFactor)
		{
			base.OnADXDPIChanged(dpi, dpiFactor);
			try
			{
				this.SuspendLayout();
				this.ResetDPI(base.DPI, base.DPIFactor);
				setDPI();
				changeSizesAsync();
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Replaces the designer placeholder texts and tooltips with localized resources.
		/// </summary>
		private void applyLanguage()
		{
			this.labelSent.Text = ui.LabelSent;
			this.contextHelp.Text = AddinExpress.AddIns.Templates.Localization.ui.barBtnHelp;
			this.contextHome.Text = AddinExpress.AddIns.Templates.Localization.strings.CompanyName;
			this.contextSupport.Text = AddinExpress.AddIns.Templates.Localization.ui.barBtnSupport;
			this.contextAbout.Text = AddinExpress.AddIns.Templates.Localization.ui.barBtnAbout;
			this.buttonActivate.SetTooltip(
				AddinExpress.AddIns.Templates.Localization.ui.barBtnReg,
				AddinExpress.AddIns.Templates.Localization.ui.barBtnRegHint);
			this.buttonMenu.SetTooltip(
				AddinExpress.AddIns.Templates.Localization.ui.barBtnHelp,
				AddinExpress.AddIns.Templates.Localization.ui.barBtnHelpHint);
		}

		private void setDPI()
		{
			// The pane is 640 by 31 units scaled to the current DPI, and the clock image is taken
			// from the sprite for that DPI.
			this.ClientSize = new Size(640.GetDPISize(this.DPI), 31.GetDPISize(this.DPI));
			this.buttonTime.Image = AddinDPISprites.Clock.GetImage(this.DPI);
			this.buttonActivate.ImageSprite = AddinExpress.AddIns.Common.DPISprites.Key;
			this.buttonMenu.ImageSprite = AddinDPISprites.Menu;
			this.buttonTime.AdditionalCaptionColor = Color.FromArgb(68, 68, 68);
			this.buttonTime.AdditionalCaptionFont = CachedFonts.GetFont(additionalTitleFont, this.DPI);
		}
		#endregion
		#region steps
		/// <summary>
		/// Runs FirstFormShownDoWork only while FirstFormShown is unset. Join blocks the caller
		/// until the worker ends, so showInfo already holds the result when
		/// on_OBDELIXBeforeFormShow copies it.
		/// </summary>
		private void checkShowInfo()  //check status of app
		{
			AddinManager.Logger.AddMessage("fTimeZoneInfo.CheckShowInfo");
			if (!AddinManager.Getinstance().FirstFormShown)
			{
				Thread FirstFormShownDoWorkThread = new Thread(new ThreadStart(this.FirstFormShownDoWork));
				FirstFormShownDoWorkThread.Start();
				FirstFormShownDoWorkThread.Join();
			}
		}
        /// <summary>
        /// Picks one of four display states in priority order: info hidden, unknown Outlook
        /// version, no date data, then real data. The first three disable the button and remove its
        /// arrow, which makes onButtonTime_Click return early, and they hide the sent label.
        /// Exceptions are logged and leave the controls as they were.
        /// </summary>
        public void RefreshLabels()
        {
            try
            {
                if (!showInfo)
                {
                    buttonTime.Enabled = false;
                    buttonTime.Text = ui.TextTrialLeft;                    
                    buttonTime.WithArrow = false;
                    labelSent.Visible = false;
                }
                else if (unknownOutlookVersion)
                {
                    // The not-supported message shows the short product name together with this
                    // assembly's version.
                    string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    this.buttonTime.Text = String.Format(Templates.Localization.messages.NotSupportVersionFormat, Localization.strings.ProductNameShort, assemblyVersion);
                    this.buttonTime.Enabled = false;
                    this.buttonTime.WithArrow = false;
                    this.labelSent.Visible = false;                    
                }
                else if (SenderTZI.DateState == eDateState.Empty)
                {
                    // The tooltip is cleared here because only the data branch sets one, and it
                    // names a sender address.
                    buttonTime.WithArrow = false;
                    buttonTime.Enabled = false;
                    buttonTime.Text = ui.TextNoInformation;
                    labelSent.Visible = false;     
                    buttonTime.SetTooltip(String.Empty);
                }
                else
                {
                    buttonTime.Enabled = true;                    
                    // Trim drops the joining space when either part is empty: for example, "" + "
                    // " + "3 hours ahead" becomes "3 hours ahead".
                    buttonTime.Text = (SenderTZI.FormattedSendersTimeString + " " + SenderTZI.FormattedAheadString).Trim();
                    buttonTime.AdditionalCaption = SenderTZI.SenderCurrentTime;                    
                    // The reply wording is used when the data comes from the original message of a
                    // reply being composed.
                    this.sentText = SenderTZI.IsReplyingMessage ? ui.TextSentReplyInfo : ui.LabelSent;
                    this.sentDate = SenderTZI.FormattedSentString.Trim();
                    this.sentZone = SenderTZI.SenderTimeZoneOffsetStr.Trim();
                   
                    // The time button auto-sizes to its new text, and the sent label is placed at
                    // its right edge, so layout is recomputed after a short delay.
                    changeSizesAsync();

                    // Forces onLabelSent_Paint to redraw using the three strings just set.
                    labelSent.Invalidate();

                    buttonTime.WithArrow = true;
                    // Without a zone there is no sent time to show (the offset would read UTC+0000).
                    labelSent.Visible = SenderTZI.IsDataAvailable;

                    // The tooltip names the sender's SMTP address through the localized format.
                    buttonTime.SetTooltip(String.Format(ui.TextToolTipFormat, SenderTZI.SenderSMTPAddress));
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.RefreshLabels", ex);
            }
        }

        /// <summary>
        /// A null item or one that is not a MailItem empties the data; a mail item refreshes
        /// SenderTZI with the given reply flag. The labels are redrawn in both cases, and errors
        /// are logged.
        /// </summary>
        private void refreshInformation(object item, bool reply)
        {
            try
            {
                AddinManager.Logger.AddMessage("fTimeZoneInfo.refreshInformation");

                if (item == null || (!(item is MailItem)))
                {
                    SenderTZI.DateState = eDateState.Empty;
                }
                else
                {
                    SenderTZI.Refresh(item as MailItem, reply);
                }

                RefreshLabels();
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.refreshInformation", ex);
            }   
        }
        /// <summary>
        /// Public entry for a new item. It stops the timer so no tick refreshes during the update,
        /// then chooses the source. A null item is passed on to Refresh, and any other non-mail
        /// item empties the data. An unsent mail uses its replied-to original unless that original
        /// is a sent item, and a sent mail uses itself. It ends by redrawing and restarting the
        /// timer.
        /// </summary>
        public void RefreshInformationAndStopTimer(object item)
        {
            try
            {
                // A pane hidden at its first show has no data yet; the Show that follows fills it.
                if (SenderTZI == null)
                {
                    return;
                }
                // The timer may not exist yet, or may already be stopped.
                if ((this.timeZoneRefreshInfoTimer != null) && (this.timeZoneRefreshInfoTimer.Enabled))
                {
                    this.timeZoneRefreshInfoTimer.Stop();
                }
                
                if (item == null)
                {
                    // The cast selects the MailItem overload of Refresh for the null argument.
                    SenderTZI.Refresh((MailItem)null, false);
                }
                else if (!(item is MailItem))
                {
                    SenderTZI.DateState = eDateState.Empty;
                }
                else if (!(item as MailItem).Sent)
                {
                    // An unsent item is a message being composed, so the sender of interest is the
                    // one of the message it replies to.
                    string entryID = Utils.GetRepliedEntryID(item);
                   
                    if (String.IsNullOrEmpty(entryID))
                    {
                        SenderTZI.DateState = eDateState.Empty;
                    }
                    else
                    {
                        MailItem mailItem = null;
                        // Cleared first: a missing original or one of the user's own sent items
                        // leaves the pane empty, not showing the previous message.
                        SenderTZI.DateState = eDateState.Empty;
                        try
                        {
                            mailItem = Utils.GetMailItemFromEntryID(entryID);
                            // An original found in the user's own sent items is skipped, which
                            // leaves the data empty.
                            if ((mailItem != null) && !Utils.IsSentItem(mailItem))
                            {
                                this.refreshInformation(mailItem, true);
                            }
                        }
                        catch (Exception) { }
                        finally
                        {
                            // The COM reference is released in finally, so it is freed on lookup
                            // failure as well as on success; lookup errors are swallowed and leave
                            // the data empty.
                            if (mailItem != null) Marshal.ReleaseComObject(mailItem);                            
                            mailItem = null;
                        }
                    }
                }
                else
                {
                    // A sent mail is shown with its own sender and time, not as a reply.
                    this.refreshInformation(item, false);
                }                

                // Runs for every branch, including those that only set DateState and never reach
                // refreshInformation.
                RefreshLabels();
                timeZoneRefreshInfoTimer.Start();
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.RefreshInformationAndStopTimer", ex);
            }
        }
        /// <summary>
        /// DarkGray and Black count as dark schemes, and every other scheme gets the light colors.
        /// The bottom line's default style is switched off and it is given the border color.
        /// </summary>
        public void ChangeColorScheme(OfficeColorScheme theme)
        {
            bool dark = (theme == OfficeColorScheme.DarkGray) || (theme == OfficeColorScheme.Black);
            this.ForeColor = dark ? Consts.DarkThemeTextColor3 : Consts.LightThemeTextColor3;
            // The chained assignment gives the form and the controls panel the same background.
            this.BackColor = this.panelControls.BackColor = dark ? Consts.DarkThemeBackColor : Consts.LightThemeBackColor;
            this.buttonTime.AdditionalCaptionColor = dark ? Consts.DarkThemeTextColor : Consts.LightThemeTextColor;
            this.buttonTime.ForeColor = this.buttonTime.DisabledTextColor = this.labelSent.ForeColor = dark ? Consts.DarkThemeTextColor2 : Consts.LightThemeTextColor2;
            this.lineControlBottom.UseDefaultStyle = false;
            this.lineControlBottom.ForeColor = dark ? Consts.DarkThemeBorderColor : Consts.LightThemeBorderColor;
        }
        /// <summary>
        /// Resets the activate button and trial days to defaults, then reads the version state from
        /// ObdelixThreadInfo. A non-working version hides the info. Otherwise, on the first run
        /// only, an unactivated copy shows the key button with its trial days and gets the trial
        /// form when 5 or fewer days remain. Finally, an unactivated copy with 0 or fewer days
        /// hides the info. For example, 3 days shows a badge of 3 and the trial form while the info
        /// stays on; 0 days shows the form and hides the info.
        /// </summary>
        public void FirstFormShownDoWork()
        {
            try
            {
                AddinManager.Logger.AddMessage("fTimeZoneInfo.FirstFormShownDoWork");
                AddinManager.Getinstance().ShowActivateButton = false;
                AddinManager.Getinstance().TrialDays = -1;

                // The using block disposes the thread info even when a check throws.
                using (ObdelixThreadInfo obdelixThreadInfo = new ObdelixThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    if (!obdelixThreadInfo.WorkingVersion)
                    {
                        this.showInfo = false;
                    }
                    else
                    {
                        if (!AddinManager.Getinstance().FirstFormShown)
                        {
                            if (!obdelixThreadInfo.ActivatedVersion)
                            {
                                AddinManager.Getinstance().ShowActivateButton = true;
                                AddinManager.Getinstance().TrialDays = obdelixThreadInfo.TrialDays;
                            }

                            // The bound of 5 also covers 0 and negative day counts.
                            if ((!obdelixThreadInfo.ActivatedVersion) && (obdelixThreadInfo.TrialDays <= 5))
                            {
                                obdelixThreadInfo.ShowTrialForm();
                            }
                            AddinManager.Getinstance().FirstFormShown = true;
                        }
                        
                        // Checked after the first-show block so that a run-out trial hides the
                        // info.
                        if ((!obdelixThreadInfo.ActivatedVersion) && (obdelixThreadInfo.TrialDays <= 0))
                        {
                            this.showInfo = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.FirstFormShownDoWork", ex);
            }
        }
		   
        /// <summary>
        /// Opened by clicking the sent label. When the info is hidden it shows the trial form
        /// instead. With no sender address it shows an information message. Otherwise it opens the
        /// settings dialog modally, linked back to this pane, and disposes it after it closes.
        /// </summary>
        public void RunCustomize()
        {
            try
            {
                fTimeZoneSettings settingsForm;
                if (!this.showInfo)
                {
                    using (ObdelixThreadInfo obdelixThreadInfo = new ObdelixThreadInfo(Consts.GetThreadInfoProperties()))
                    {
                        obdelixThreadInfo.ShowTrialForm();
                    }
                    return;
                }
                if (String.IsNullOrEmpty(SenderTZI.SenderSMTPAddress))
                {                
                    Common.Messages.ShowInformation(AddinImages.senders_time_zone, messages.NoInfo, strings.ProductNameShort);
                    return;
                }
                
                settingsForm = new fTimeZoneSettings();
                settingsForm.ParentTimeZoneInfo = this;
                settingsForm.ShowDialogEx(null);
                if (settingsForm != null)
                {
                    settingsForm.Dispose();
                    settingsForm = null;
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.RunCustomize", ex);
            }
        }
        /// <summary>
        /// Shows the highlight at most 5 times in all, counted through
        /// AddinSettingsNew.HighlightsCount, which is incremented before showing. The owner window
        /// comes from the inspector first, then from the explorer; with neither, the form is shown
        /// without an owner.
        /// </summary>
        public void StartHighlight()
        {
            if (AddinSettingsNew.HighlightsCount >= 5)
            {
                return;
            }
            AddinSettingsNew.HighlightsCount++;

            IntPtr lHandle = IntPtr.Zero;
            if (this.InspectorObj != null)
            {
                lHandle = AddinManager.Getinstance().Module.GetOutlookWindowHandle(this.InspectorObj);
            }
            else if (this.ExplorerObj != null)
            {
                lHandle = AddinManager.Getinstance().Module.GetOutlookWindowHandle(this.ExplorerObj);
            }
            HighlightForm HighlightF = new HighlightForm();
            HighlightF.ParentPane = this;
            HighlightF.AdoptSizeAndLocation();
            HighlightF.Show((lHandle != IntPtr.Zero ? new Win32WindowAdapter(lHandle) : null));
        }
        #endregion
        #region change sizes
        /// <summary>
        /// Each call starts a new STA thread that waits 50 ms and then calls changeSizes, which
        /// marshals back to the UI thread. Errors on that thread, for example from a form already
        /// gone, are ignored.
        /// </summary>
        private void changeSizesAsync()
        {
            Thread changeSizes = new Thread(
                new ThreadStart(
                () =>
                {
                    try
                    {
                        Thread.Sleep(50);
                        this.changeSizes();
                    }
                    catch (Exception) { }
                    return;

                }));
            changeSizes.SetApartmentState(ApartmentState.STA);
            changeSizes.Start();
        }
        private void changeSizes()
        {
            // Called from another thread, it runs itself on the UI thread through a blocking
            // Invoke and returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(() => changeSizes()));
                return;
            }

            // Returns early when the controls have not been created.
            if (this.panelControls == null)
            {
                return;
            }

            try
            {
                this.SuspendLayout();
                // The left padding is 5 scaled units in an explorer and 0 in an inspector; the
                // other sides are kept.
                this.panelControls.Padding = new Padding(
                    (this.ExplorerObj != null) ? 5.GetDPISize(this.DPI) : 0,
                    this.panelControls.Padding.Top,
                    this.panelControls.Padding.Right,
                    this.panelControls.Padding.Bottom);
                // The label fills the gap between the time button and the buttons panel. For
                // example, with buttonTime.Right at 278 and panelButtons.Left at 664, it is 386
                // wide.
                this.labelSent.Location = new Point(this.buttonTime.Right, this.buttonTime.Top);
                this.labelSent.Size = new Size(this.panelButtons.Left - this.buttonTime.Right, this.buttonTime.Height);

                // The side margin is 9 scaled units in an explorer, 6 in an inspector.
                int sideMargin = (this.ExplorerObj != null) ? 9.GetDPISize(this.DPI) : 6.GetDPISize(this.DPI);

                // The bottom line is inset by sideMargin at both ends and sits on the last pixel row.
                this.lineControlBottom.Size = new Size(this.Width - sideMargin * 2, 1);
                this.lineControlBottom.Location = new Point(sideMargin, this.Height - 1);
                // Brought to the front so the line is drawn above the docked panels.
                this.lineControlBottom.BringToFront();

                // Visibility comes from the shared flag that FirstFormShownDoWork sets.
                this.buttonActivate.Visible = AddinManager.Getinstance().ShowActivateButton;
                // A positive trial day count shows the normal key with that number as a badge.
                // Zero or less, including the default of -1, shows the red key with the badge
                // hidden (-1).
                if (AddinManager.Getinstance().TrialDays > 0)
                {
                    this.buttonActivate.ImageSprite = DPISprites.Key;
                    this.buttonActivate.Badge = AddinManager.Getinstance().TrialDays;
                }
                else
                {
                    this.buttonActivate.ImageSprite = DPISprites.KeyRed;
                    this.buttonActivate.Badge = -1;
                }
                
                // With both buttons visible, sideMargin 9 and scaled widths of 24, the width is 24+18 +
                // 24+9+6 = 81.
                this.panelButtons.Width =
                    (this.buttonMenu.Visible ? this.buttonMenu.Width + sideMargin * 2 : 0) +
                    (this.buttonActivate.Visible ? this.buttonActivate.Width + sideMargin + 6.GetDPISize(this.DPI) : 0);
            }
            catch (Exception ex)
            {
                // Failures are logged under the onSizeChanged name.
                AddinManager.Logger.AddException("fTimeZoneInfo.onSizeChanged", ex);
            }
            finally
            {
                // ResumeLayout runs in finally, so layout is never left suspended after an error.
                this.ResumeLayout();
            }
        }
        /// <summary>
        /// Recomputes layout synchronously on every size change.
        /// </summary>
        private void on_SizeChanged(object sender, EventArgs e)
        {
            changeSizes();
        }
        #endregion
        #region events from Outlook
        /// <summary>
        /// When the pane is turned off in settings, it hides and returns, leaving SenderTZI as it
        /// was. Otherwise it builds a fresh SenderTZI. In an explorer, the item is the active
        /// inline response's current item, falling back to the first selected item; in an inspector
        /// it is the current item. An unsent mail uses its replied-to original, and a sent mail
        /// outside the user's sent items uses itself. It then runs the activation check, redraws
        /// and restarts the timer.
        /// </summary>
        private void on_OBDELIXBeforeFormShow()
        {
            try
            {
                AddinManager.Logger.AddMessage("fTimeZoneInfo.onOBDELIXBeforeFormShow");
                if (!AddinSettingsNew.PaneVisible)
                {
                    this.Hide();
                    return;
                }

                // The previous instance is destroyed before it is replaced.
                if (SenderTZI != null)
                    SenderTZI.Destroy();
                SenderTZI = new SenderTimeZoneInfo();
                
                if (this.ExplorerObj != null)
                {
                    object activeInlineResponse = null;
                    Selection oExplorerSelection = null;
                    object selObject = null;
                    try
                    {
                        try
                        {
                            // ActiveInlineResponse is read late-bound through reflection. A
                            // failure leaves it null, so the selection is used instead.
                            activeInlineResponse =
                                this.ExplorerObj.GetType().
                                    InvokeMember("ActiveInlineResponse",
                                        BindingFlags.GetProperty | BindingFlags.Instance,
                                        null, this.ExplorerObj, new object[] { });
                        }
                        catch (Exception) { };
                        if (activeInlineResponse != null)
                        {
                            try
                            {
                                selObject =
                                    activeInlineResponse.GetType().
                                        InvokeMember("CurrentItem",
                                            BindingFlags.GetProperty, null, activeInlineResponse, new object[] { });
                            }
                            catch (Exception) { };
                        }
                        
                        if (selObject == null)
                        {
                            oExplorerSelection = (this.ExplorerObj as Explorer).Selection;
                            // Outlook collections are 1-based, so index 1 is the first selected
                            // item; the count check guards an empty selection.
                            if ((oExplorerSelection != null) && (oExplorerSelection.Count >= 1))
                            {
                                selObject = oExplorerSelection[1];
                            }                            
                        }

                        // Non-mail items leave the new SenderTZI in its initial state.
                        if ((selObject != null) && (selObject is MailItem))
                        {
                            if (!(selObject as MailItem).Sent)
                            {
                                string entryID = Utils.GetRepliedEntryID(selObject);

                                if (!String.IsNullOrEmpty(entryID))
                                {
                                    MailItem mailItem = null;
                                    try
                                    {
                                        mailItem = Utils.GetMailItemFromEntryID(entryID);
                                        if ((mailItem != null) && !Utils.IsSentItem(mailItem))
                                        {
                                            SenderTZI.Refresh(mailItem, true);
                                        }
                                    }
                                    catch (Exception) { }
                                    finally
                                    {
                                        if (mailItem != null) Marshal.ReleaseComObject(mailItem);                                        
                                        mailItem = null;
                                    }
                                }
                            }
                            else if (!Utils.IsSentItem(selObject))
                            {
                                SenderTZI.Refresh(selObject as MailItem, false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("fTimeZoneInfo.onOBDELIXBeforeFormShow", ex);
                    }
                    finally
                    {
                        // All three COM references are released here whether the lookup succeeded
                        // or failed.
                        if (activeInlineResponse != null) Marshal.ReleaseComObject(activeInlineResponse);
                        activeInlineResponse = null;

                        if (selObject != null) Marshal.ReleaseComObject(selObject);                        
                        selObject = null;

                        if (oExplorerSelection != null) Marshal.ReleaseComObject(oExplorerSelection);                        
                        oExplorerSelection = null;
                    }
                }
                else if (this.InspectorObj != null)
                {
                    MailItem mailItem = null;
                    try
                    {
                        // The as cast gives null for a non-mail inspector item, which is then
                        // skipped.
                        mailItem = (this.InspectorObj as Inspector).CurrentItem as MailItem;
                        if (mailItem != null)
                        {
                            if (!mailItem.Sent)
                            {
                                string entryID = Utils.GetRepliedEntryID(mailItem);
                                if (!String.IsNullOrEmpty(entryID))
                                {
                                    MailItem mailItemReply = null;
                                    try
                                    {
                                        mailItemReply = Utils.GetMailItemFromEntryID(entryID);
                                        if ((mailItemReply != null) && !Utils.IsSentItem(mailItemReply))
                                        {
                                            SenderTZI.Refresh(mailItemReply, true);
                                        }
                                    }
                                    catch (Exception) { }
                                    finally
                                    {
                                        if (mailItemReply != null) Marshal.ReleaseComObject(mailItemReply);
                                        mailItemReply = null;
                                    }
                                }
                            }
                            else if (!Utils.IsSentItem(mailItem))
                            {
                                SenderTZI.Refresh(mailItem, false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("fTimeZoneInfo.onOBDELIXBeforeFormShow", ex);
                    }
                    finally
                    {
                        if (mailItem != null) Marshal.ReleaseComObject(mailItem);
                        mailItem = null;
                    }
                }
            
            // Blocks until the activation work ends, so the showInfo read on the next line is
            // current.
            checkShowInfo();        
            SenderTZI.ShowInformation = this.showInfo;
            SenderTZI.UnknownOutlookVersion = unknownOutlookVersion;          
            
            RefreshLabels();

            // A new timer is created on each show, and the one of an earlier show is released. Its
            // ticks keep the sender's current time up to date.
            if (timeZoneRefreshInfoTimer != null)
                timeZoneRefreshInfoTimer.Dispose();
            timeZoneRefreshInfoTimer = new System.Windows.Forms.Timer();
            // A tick every 10 000 ms, that is 10 seconds, refreshes the sender's current time.
            timeZoneRefreshInfoTimer.Interval = 10000; // 10 sec
            timeZoneRefreshInfoTimer.Tick += new EventHandler(this.onTimerTick);
            timeZoneRefreshInfoTimer.Start();            
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.onOBDELIXBeforeFormShow", ex);
            }
        }
        /// <summary>
        /// Recomputes the layout once the pane is shown and has its final size.
        /// </summary>
        private void on_OBDELIXAfterFormShow()
        {
            on_SizeChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// The timer is stopped during the refresh so ticks do not pile up. A hidden pane skips the
        /// refresh, but its return still passes through finally, so the timer starts again.
        /// </summary>
        private void onTimerTick(object sender, EventArgs e)
        {
            try
            {
                if (timeZoneRefreshInfoTimer!=null)
                {
                    timeZoneRefreshInfoTimer.Stop();
                }

                if (!this.Visible)
                {
                    return;
                }

                RefreshLabels();

            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.onTimerTick", ex);
            }
            finally
            {
                if (timeZoneRefreshInfoTimer != null)
                {
                    timeZoneRefreshInfoTimer.Start();
                }
            }
        }
        #endregion 
        #region UI        
        /// <summary>
        /// Clicking the sent label opens the same customize flow as RunCustomize.
        /// </summary>
        private void onTextClick(object sender, EventArgs e)
        {
            RunCustomize();
        }
        /// <summary>
        /// The menu gets the pane's DPI and is laid out before its size is read. From buttonMenu it
        /// opens below the button with right edges aligned: X is the button width minus the menu
        /// width, for example 24 − 153 = −129. From any other sender it opens above (Y is minus the
        /// menu height).
        /// </summary>
        private void onButtonMenu_Click(object sender, EventArgs e)
        {
            Point point = Point.Empty;

            contextMenu.DPI = this.DPI;
            contextMenu.DPIFactor = this.DPIFactor;
            contextMenu.PerformLayout();

            if (sender == this.buttonMenu)
            {
                point = new Point(
                    this.buttonMenu.Width - this.contextMenu.ClientRectangle.Width, 
                    this.buttonMenu.Height);
            }
            else
            {
                point = new Point(
                    this.buttonMenu.Width - this.contextMenu.ClientRectangle.Width, 
                    -this.contextMenu.Height);
            }
            this.contextMenu.Show(sender as Control, point);
            this.contextMenu.Focus();
        }
        /// <summary>
        /// Does nothing while the arrow is off, which the disabled states of RefreshLabels set. The
        /// item list is built once: first the "no custom zone" entry, then the Display of each
        /// system time zone. The preselected entry is the sender's custom zone, or the first entry
        /// when there is none. The popup opens just below the button, in screen coordinates.
        /// </summary>
        private void onButtonTime_Click(object sender, EventArgs e)
        {
            if (!this.buttonTime.WithArrow)
            {
                return;
            }

            if (this.popupTimeZones == null)
            {
                this.popupTimeZones = new CustomPopupWithTitle();
                this.popupTimeZones.OnPopupStateChanged += this.onPopupStateChanged;
                this.popupTimeZones.OnSelectedItemChanged += this.onPopupSelectedItemChanged;
            }
            this.popupTimeZones.DPI = this.DPI;
            this.popupTimeZones.DPIFactor = this.DPIFactor;
            this.popupTimeZones.Title = String.Format("{0} \"{1}\"", ui.TextSetTimeZone, this.SenderTZI.SenderSMTPAddress );
            if (this.popupTimeZones.Items == null)

            {
                List<Object> items = new List<object>();
                items.Add(ui.FirstDropDownItem);
                foreach (TimeZoneInfo tz in AddinManager.Getinstance().SystemTimeZones)
                {
                    items.Add(tz.Display);
                }
                this.popupTimeZones.Items = items;
            }
            object selectedItem = ui.FirstDropDownItem;
            if (this.SenderTZI.CustomTimeZone != null)
            {
                selectedItem = this.SenderTZI.CustomTimeZone.Display; 
            }
            
            this.popupTimeZones.SelectedItem = selectedItem;
            
            this.popupTimeZones.ShowPopup(this.buttonTime.PointToScreen(new Point(0, this.buttonTime.Height)));
        }
        /// <summary>
        /// Matches the selection by display string. The first entry removes this address's custom
        /// zone. Any other entry looks for the system zone with that Display, where a later
        /// duplicate wins, then stores it for the address. An unmatched string stores nothing. The
        /// explorer form is then refreshed with the zone, or null, and the address.
        /// </summary>
        private void onPopupSelectedItemChanged(object sender, EventArgs e)
        {
            if (sender == this.popupTimeZones)
            {                
                TimeZoneInfo timeZoneInfo = null;
                if (this.popupTimeZones.SelectedItem.ToString() == ui.FirstDropDownItem)
                {                                                                                              
                    AddinSettingsNew.RemoveCustomTimeZone(this.SenderTZI.SenderSMTPAddress);
                    this.SenderTZI.CustomTimeZone = null;
                }
                else
                {                    
                    foreach (TimeZoneInfo tz in AddinManager.Getinstance().SystemTimeZones)
                    {                       
                        if (tz.Display == this.popupTimeZones.SelectedItem.ToString())
                        {
                            timeZoneInfo = tz;
                        }
                    }

                    if (timeZoneInfo != null)
                    {
                        AddinSettingsNew.AddCustomTimeZone(timeZoneInfo, this.SenderTZI.SenderSMTPAddress);
                        this.SenderTZI.CustomTimeZone = timeZoneInfo;
                    }
                }

                AddinManager.Getinstance().RefreshExplorerForm(timeZoneInfo, this.SenderTZI.SenderSMTPAddress);
                RefreshLabels();
            }
        }
        /// <summary>
        /// Keeps the time button drawn as pressed for exactly as long as the popup is open.
        /// </summary>
        private void onPopupStateChanged(object sender, EventArgs e)
        {
            if (sender == this.popupTimeZones)
            {
                this.buttonTime.Pressed = this.popupTimeZones.PopupOpened;
            }
        }
        /// <summary>
        /// Fills the form's full width with its back color, then draws up to three pieces in a row.
        /// Those are the sent text in the label style, the date in the bold additional caption
        /// style, and the zone. Drawing starts 6 scaled units in; each piece moves the next one
        /// right by its measured width minus 4 and narrows the rectangle by that width. For
        /// example, X 6 with a 40-wide text puts the date at 42. Empty pieces are skipped without
        /// any shift.
        /// </summary>
        private void onLabelSent_Paint(object sender, PaintEventArgs e)
        {
            Rectangle controlRect = new Rectangle(0, 0, this.Width, e.ClipRectangle.Height);
            Color backColor = this.BackColor;
            SolidBrush brush = new SolidBrush(backColor);

            e.Graphics.FillRectangle(brush, controlRect);
            brush.Dispose();
            brush = null;

            Rectangle txtRect = new Rectangle(controlRect.X + 6.GetDPISize(this.DPI), controlRect.Y, controlRect.Width - 6.GetDPISize(this.DPI), controlRect.Height - 2);
            TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding;
            TextFormatFlags fDrawText = TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
            if (!String.IsNullOrEmpty(this.sentText))
            {
                TextRenderer.DrawText(e.Graphics, this.sentText, this.labelSent.Font, txtRect, this.labelSent.ForeColor, backColor, fDrawText);

                // Measured without bounds or padding, so the result is the natural width of the
                // text alone.
                Size ssize = TextRenderer.MeasureText(this.sentText, this.labelSent.Font, Size.Empty, flags);
                txtRect = new Rectangle(txtRect.X + ssize.Width - 4, txtRect.Y, txtRect.Width - ssize.Width, txtRect.Height); // 4 - instead of "space" before date
            }
                        
            if (!String.IsNullOrEmpty(this.sentDate))
            {
                TextRenderer.DrawText(e.Graphics, this.sentDate, this.buttonTime.AdditionalCaptionFont, txtRect, this.buttonTime.AdditionalCaptionColor, backColor, fDrawText);

                Size ssize = TextRenderer.MeasureText(this.sentDate, this.buttonTime.AdditionalCaptionFont, Size.Empty, flags);
                txtRect = new Rectangle(txtRect.X + ssize.Width - 4, txtRect.Y, txtRect.Width - ssize.Width, txtRect.Height); // 4 - instead of "space" before time zone info
            }
            if (!String.IsNullOrEmpty(this.sentZone))
            {
                TextRenderer.DrawText(e.Graphics, this.sentZone, this.labelSent.Font, txtRect, this.labelSent.ForeColor, backColor, fDrawText);
            }
        }
        
        /// <summary>
        /// The activate button opens the same about form as the About menu item.
        /// </summary>
        private void onButtonActivate_Click(object sender, EventArgs e)
        {
            try
            {
                this.onButtonAbout_Click(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.onActivateClick", ex);
            }
        }

        /// <summary>
        /// An Ignore result from the about form opens the support mail generated by the thread info
        /// through Process.Start. Errors are logged.
        /// </summary>
        private void onButtonAbout_Click(object sender, EventArgs e)
        {
            try
            {
                using (ObdelixThreadInfo obdelixThreadInfo = new ObdelixThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    if (obdelixThreadInfo.ShowAboutForm(false) == System.Windows.Forms.DialogResult.Ignore)
                    {
                        Process.Start(obdelixThreadInfo.GenerateSupportMail());
                    }
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("fTimeZoneInfo.onAboutClick", ex);
            }
        }

        private void onButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens the product help link through obdelixHtmlHelp.
            obdelixHtmlHelp.ShowHelp(strings.ProductHelpLink);
        }

        private void onButtonSupport_Click(object sender, EventArgs e)
        {
            using (ObdelixThreadInfo obdelixThreadInfo = new ObdelixThreadInfo(Consts.GetThreadInfoProperties()))
            {
                // The thread info is disposed once the support email has been opened.
                obdelixThreadInfo.OpenSupportEmail();
            }
        }

        private void onLogoClick(object sender, EventArgs e)
        {
            // The home menu item opens the product logo link.
            obdelixHtmlHelp.ShowHelp(strings.ProductLogoLink);
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Managed components are disposed only when disposing is true. The timer and SenderTZI are
        /// torn down either way, before the base class is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (timeZoneRefreshInfoTimer != null)
            {
                timeZoneRefreshInfoTimer.Stop();
                timeZoneRefreshInfoTimer.Dispose();
                timeZoneRefreshInfoTimer = null;
            }            
            
            if (SenderTZI != null)
            {
                SenderTZI.Destroy();
                SenderTZI = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
