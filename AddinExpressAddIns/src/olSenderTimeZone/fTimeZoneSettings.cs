/*
 * Lets the user set a custom time zone for one sender and choose how the Sent field is shown,
 * while the local and sender clocks tick live. The constructor fills the zone dropdown from the
 * shared list and starts a one-second timer. On Shown, the view dropdown, the clocks and the
 * caption are filled from ParentTimeZoneInfo.SenderTZI. CurrentTimeZone holds the working choice:
 * it is first loaded from the saved zone, then replaced by each user pick, and every tick reads it
 * to compute the sender clock. OK saves the view type and either saves or removes the sender's
 * zone, then refreshes the explorer and the parent form; Cancel, Escape and plain closing only
 * stop the timer.
 */
using System;
using System.Windows.Forms;

namespace AddinExpress.AddIns.olSenderTimeZone {
    
    
    /// <summary>
    /// Dialog that sets a custom time zone for one sender and picks how the Sent field is shown.
    /// ParentTimeZoneInfo must be set before the form is shown, because most handlers read its
    /// SenderTZI.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class fTimeZoneSettings : AddinExpress.AddIns.Templates.CustomControls.AdvancedForm {
        
        /// <summary>
        /// Shared list taken from AddinManager. Time zone dropdown item i+1 shows entry i, since
        /// item 0 is the placeholder added first.
        /// </summary>
        internal System.Collections.Generic.List<TimeZoneInfo> SystemTimeZones;

        /// <summary>
        /// Owning form. Its SenderTZI supplies the sender address, the saved zone and the Sent
        /// texts, and OK writes the chosen zone back to it and calls its RefreshLabels.
        /// </summary>
        internal fTimeZoneInfo ParentTimeZoneInfo;

        /// <summary>
        /// Created in the constructor and not added to components, so Dispose stops and disposes it
        /// itself.
        /// </summary>
        internal System.Windows.Forms.Timer refreshTimeTimer;

        /// <summary>
        /// Working zone choice, where null means no custom zone. refreshCaptionLabels loads it from
        /// the saved zone and the selection handler sets it from the dropdown text.
        /// refreshTimeLabels reads it on each tick, and OK saves it.
        /// </summary>
        internal TimeZoneInfo CurrentTimeZone;

        /// <summary>
        /// While true, the time zone dropdown handler ignores selection changes, so selecting an
        /// item from code does not look the zone up again.
        /// </summary>
        private bool ignoreDropDownChange;
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Label labelCaption;
        
        private System.Windows.Forms.Label labelCurrentTimeLeft;
        
        private System.Windows.Forms.Label labelSenderTimeLeft;
        
        private System.Windows.Forms.Label labelCurrentTime;
        
        private System.Windows.Forms.Label labelSenderTime;
        
        private AddinExpress.AddIns.Templates.CustomControls.CustomButton buttonOK;
        
        private AddinExpress.AddIns.Templates.CustomControls.CustomButton buttonCancel;
        
        private AddinExpress.AddIns.ObdelixControls.LineSeparator lineSeparatorBottom;
        
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxTimeZone;
        
        private System.Windows.Forms.Label labelView;
        
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxView;
        
        private AddinExpress.AddIns.ObdelixControls.Button buttonHelp;

        
        public fTimeZoneSettings() {
            this.InitializeComponent();

            // Ticks once a second so both clocks stay live. Every close path stops it, and Dispose
            // stops it again.
            this.refreshTimeTimer = new System.Windows.Forms.Timer();
            this.refreshTimeTimer.Interval = 1000;
            this.refreshTimeTimer.Tick += this.onTimerTick;
            this.refreshTimeTimer.Start();

            // The list must be read before fillTimeZonesList, which iterates it. applyLanguage
            // runs after InitializeComponent so the localized texts replace the designer texts.
            this.SystemTimeZones = AddinManager.Getinstance().SystemTimeZones;
            this.fillTimeZonesList();
            this.applyLanguage();

            // Makes the separator as wide as the client area minus its left offset on both sides.
            // With a 492 wide client and left 6, it becomes 480.
            this.lineSeparatorBottom.Size = new System.Drawing.Size(this.ClientRectangle.Width - this.lineSeparatorBottom.Left * 2, 1);

            this.buttonHelp.ImageSprite = AddinExpress.AddIns.Common.DPISprites.Help;

            // Applies the scaled combo heights once at creation; OnDPIChanged applies them again
            // on each later change.
            this.setDPI();
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor) {
            base.OnDPIChanged(dpi, dpiFactor);

            try {
                // Layout is suspended while the scaled sizes are applied, so the form lays out
                // once and not after each property. ResumeLayout runs even if scaling throws.
                this.SuspendLayout();

                // setDPI runs after ResetDPI, so its explicit heights are the last values applied
                // for the new DPI.
                this.ResetDPI(this.DPI, this.DPIFactor, true);
                this.setDPI();
            }
            finally {
                this.ResumeLayout();
            }
        }

        private void setDPI() {
            // 24 is the height at 96 DPI, scaled to the current DPI. It is reapplied on every DPI
            // change.
            this.comboBoxTimeZone.Properties.DropDownItemHeight = AddinExpress.AddIns.Common.DPIUtils.GetDPISize(24, this.DPI);
            this.comboBoxView.Properties.DropDownItemHeight = AddinExpress.AddIns.Common.DPIUtils.GetDPISize(24, this.DPI);
            
            // AutoHeight is off for both combos in the designer, which lets this Height take
            // effect.
            this.comboBoxTimeZone.Height = AddinExpress.AddIns.Common.DPIUtils.GetDPISize(24, this.DPI);
            this.comboBoxView.Height = AddinExpress.AddIns.Common.DPIUtils.GetDPISize(24, this.DPI);
        }

        /// <summary>
        /// Shows the sender address in the caption and loads the saved custom zone into
        /// CurrentTimeZone and the dropdown. It does nothing when ParentTimeZoneInfo is null.
        /// </summary>
        internal void refreshCaptionLabels() {
            try {
                if (this.ParentTimeZoneInfo != null) {
                    // If SenderTZI is null, this access throws; the catch logs it and leaves the
                    // caption and CurrentTimeZone unchanged.
                    this.labelCaption.Text = Localization.ui.TextSetTimeZone + 
                        " \"" + this.ParentTimeZoneInfo.SenderTZI.SenderSMTPAddress + "\":";

                    this.CurrentTimeZone = this.ParentTimeZoneInfo.SenderTZI.CustomTimeZone;
                    // The selection is made with the handler muted, so the loaded zone object is
                    // kept and not replaced by a lookup of its display text.
                    this.selectTimeZoneInDropDown();
                }
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("fTimeZoneSettings.refreshCaptionLabels", ex);
            } 
        }

        private void applyLanguage() {
            this.labelCurrentTimeLeft.Text = Localization.ui.lCurrentTimeLeft;
            this.labelSenderTimeLeft.Text = Localization.ui.lSenderTimeLeft;
            this.labelView.Text = Localization.ui.labelView;

            buttonOK.Text = Localization.ui.ButtonOK;
            buttonCancel.Text = Localization.ui.ButtonCancel;

            AddinExpress.AddIns.ObdelixControls.Utils.SetTooltip(this.buttonHelp,
                AddinExpress.AddIns.Templates.Localization.ui.barBtnHelp,
                AddinExpress.AddIns.Templates.Localization.ui.barBtnHelpHint);
        }

        private void refreshViewTypeDropdown() {
            try {
                // Clearing first makes each call rebuild the list. Without ParentTimeZoneInfo the
                // dropdown stays empty.
                this.comboBoxView.Properties.Items.Clear();
                if (this.ParentTimeZoneInfo == null)
                    return;

                // The Period text can be empty. Then only the sent time option is offered.
                string sentTypeString = this.ParentTimeZoneInfo.SenderTZI.GetSentString(SentViewType.Period);
                if (!string.IsNullOrEmpty(sentTypeString)) {
                    this.comboBoxView.Properties.Items.Add(sentTypeString);
                    this.comboBoxView.Properties.Items.Add(this.ParentTimeZoneInfo.SenderTZI.GetSentString(SentViewType.SentTime, true));
                    // The item position is used as the SentViewType value, and OK casts it back.
                    // So the Period item must stay first and the sent time item second, in line
                    // with the enum values.
                    this.comboBoxView.SelectedIndex = (int)AddinSettingsNew.SentViewType;
                }
                else {
                    this.comboBoxView.Properties.Items.Add(this.ParentTimeZoneInfo.SenderTZI.GetSentString(SentViewType.SentTime, true));
                    // With a single item, index 0 is selected, and OK saves the sent time view.
                    this.comboBoxView.SelectedIndex = 0;
                }
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("fTimeZoneSettings.refreshViewTypeDropdown", ex);
            }
        }

        private void fillTimeZonesList() {
            try {
                // Because of the clear and the placeholder, zone i sits at item i+1. If
                // SystemTimeZones is null, the foreach throws after the placeholder is added, and
                // only the placeholder remains.
                this.comboBoxTimeZone.Properties.Items.Clear();
                // Placeholder at index 0. It is the fallback selection when there is no custom
                // zone or no match.
                this.comboBoxTimeZone.Properties.Items.Add(Localization.ui.FirstDropDownItem);

                foreach (TimeZoneInfo tzInfo in this.SystemTimeZones) {
                    this.comboBoxTimeZone.Properties.Items.Add(tzInfo.Display);
                }
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("fTimeZoneSettings.fillTimeZonesList", ex);
            }
        }

        private void selectTimeZoneInDropDown() {
            try {
                // If no item text matches the zone's Display, index 0 stays selected.
                int itemIndex = 0;
                if (this.CurrentTimeZone != null) {
                    // The match is an exact, case-sensitive string.Compare against Display, and
                    // the first equal item wins. For example, if Display equals
                    // SystemTimeZones[3].Display, item 4 is selected.
                    foreach (string s in comboBoxTimeZone.Properties.Items) {
                        if (string.Compare(s, this.CurrentTimeZone.Display) == 0) {
                            itemIndex = comboBoxTimeZone.Properties.Items.IndexOf(s);
                            break;
                        }
                    }
                }
                else {
                    itemIndex = 0;
                }

                // The flag is set only around this assignment. Without it, the handler would run
                // and refresh the labels with a zone looked up from the text.
                this.ignoreDropDownChange = true;
                this.comboBoxTimeZone.SelectedIndex = itemIndex;
                this.ignoreDropDownChange = false;
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("fTimeZoneSettings.selectTimeZoneInDropDown", ex);
            }
        }

        internal void refreshTimeLabels() {
            try {
                // Both clocks use the add-in's long date and short time patterns joined by ", ";
                // the local one is based on DateTime.Now.
                this.labelCurrentTime.Text =
                    DateTime.Now.ToString(AddinManager.Getinstance().LongDatePattern) + ", " +
                    DateTime.Now.ToString(AddinManager.Getinstance().ShortTimePattern);

                // A null value means no custom zone, so the sender time comes from the sender info
                // itself. This branch needs ParentTimeZoneInfo to be set.
                if (this.CurrentTimeZone == null) {
                    this.labelSenderTime.Text =
                        this.ParentTimeZoneInfo.SenderTZI.SenderCurrentDateTime.ToString(AddinManager.Getinstance().LongDatePattern) + ", " +
                        this.ParentTimeZoneInfo.SenderTZI.SenderCurrentDateTime.ToString(AddinManager.Getinstance().ShortTimePattern);
                }
                else {
                    // Sender time is UTC plus the zone offset in minutes for the current date. An
                    // offset of 120 turns 10:00 UTC into 12:00.
                    DateTime senderDateTime = DateTime.UtcNow;
                    int offset = Utils.GetTimeZoneOffsetFromDate(this.CurrentTimeZone, senderDateTime);
                    senderDateTime = senderDateTime.AddMinutes(offset);
                    this.labelSenderTime.Text = senderDateTime.ToString(AddinManager.Getinstance().LongDatePattern) + ", " +
                       senderDateTime.ToString(AddinManager.Getinstance().ShortTimePattern);
                }
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("fTimeZoneSettings.refreshTimeLabels", ex);
            } 
        }


        /// <summary>
        /// The time labels are filled before refreshCaptionLabels loads the saved zone. The next
        /// timer tick, within one second, shows the sender time for that zone.
        /// </summary>
        private void on_Shown(object sender, EventArgs e) {
            try {
                // Built here, not in the constructor, because it needs ParentTimeZoneInfo, which
                // is set after construction.
                this.refreshViewTypeDropdown();
                this.refreshTimeLabels();
                this.refreshCaptionLabels();
                this.buttonOK.Focus();
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("fTimeZoneSettings.onShown", ex);
            }
        }

        /// <summary>
        /// Each tick recomputes both clocks from the current time and the current CurrentTimeZone,
        /// so the sender clock follows any zone change within a second.
        /// </summary>
        private void onTimerTick(object sender, EventArgs e) {
            this.refreshTimeLabels();
        }

        /// <summary>
        /// Cancel closes without touching the settings or SenderTZI, so the chosen zone and view
        /// are dropped.
        /// </summary>
        private void onButtonClose_Click(object sender, EventArgs e) {
            this.refreshTimeTimer.Stop();
            this.Close();
        }

        /// <summary>
        /// KeyPreview is set on the form, so Escape reaches this handler first, whichever control
        /// has focus.
        /// </summary>
        private void on_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                this.refreshTimeTimer.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// Fires for user picks and for any SelectedIndex set from code while ignoreDropDownChange
        /// is false.
        /// </summary>
        private void onComboBoxTimeZone_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                if (!this.ignoreDropDownChange) {
                    // The zone is found from the shown text. A null result clears CurrentTimeZone,
                    // and OK then removes the sender's custom zone.
                    TimeZoneInfo timeZone = Utils.GetTimeZoneFromDisplayName(this.comboBoxTimeZone.Text);

                    if (timeZone == null) {
                        this.CurrentTimeZone = null;
                    }
                    else {
                        this.CurrentTimeZone = timeZone;
                    }

                    timeZone = null;
                    // Updates the labels at once instead of waiting for the next tick.
                    this.refreshTimeLabels();
                }
            }
            catch (Exception ex) { 
                AddinManager.Logger.AddException("fTimeZoneSettings.onSelectedIndexChanged", ex);
            }
        }

        private void onButtonOK_Click(object sender, EventArgs e) {
            try {
                // The chosen view is saved for all senders, not per sender.
                AddinSettingsNew.SentViewType = this.comboBoxView.Properties.Items.Count == 1 ? SentViewType.SentTime : (SentViewType)(this.comboBoxView.SelectedIndex);
                if (this.CurrentTimeZone != null) {
                    // The choice is saved to settings first, then the in-memory sender info is
                    // updated, so the explorer refresh and the parent labels read the new zone.
                    AddinSettingsNew.AddCustomTimeZone(this.CurrentTimeZone, this.ParentTimeZoneInfo.SenderTZI.SenderSMTPAddress);
                    this.ParentTimeZoneInfo.SenderTZI.CustomTimeZone = this.CurrentTimeZone;
                }
                else {
                    AddinSettingsNew.RemoveCustomTimeZone(this.ParentTimeZoneInfo.SenderTZI.SenderSMTPAddress);
                    this.ParentTimeZoneInfo.SenderTZI.CustomTimeZone = null;
                }

                // Runs in both branches, and gets null when the custom zone was removed.
                AddinManager.Getinstance().RefreshExplorerForm(this.CurrentTimeZone, this.ParentTimeZoneInfo.SenderTZI.SenderSMTPAddress);

                this.ParentTimeZoneInfo.RefreshLabels();
                // The form is closed only if every step succeeded. After an exception it is logged
                // and the dialog stays open.
                this.Close();
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("fTimeZoneSettings.onOKClick", ex);
            }
        }

        /// <summary>
        /// Closing by the title bar or by a Close call from any handler passes through here.
        /// </summary>
        private void on_FormClosing(object sender, FormClosingEventArgs e) {
            this.refreshTimeTimer.Stop();
        }

        private void onHelpClick(object sender, EventArgs e) {
            // Process.Start opens the localized help link with the shell's default handler for it.
            System.Diagnostics.Process.Start(Localization.strings.ProductHelpLink);
        }

        #region Designer
        protected override void Dispose(bool disposing) {
            // The timer is stopped and disposed on every Dispose call, including when disposing is
            // false, because it is not held by components.
            this.refreshTimeTimer.Stop();
            this.refreshTimeTimer.Dispose();
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout at 96 DPI. The captions and sample times set here are later replaced by
        /// applyLanguage, refreshCaptionLabels and refreshTimeLabels. Several control Name strings
        /// differ from their field names.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fTimeZoneSettings));
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelCurrentTimeLeft = new System.Windows.Forms.Label();
            this.labelSenderTimeLeft = new System.Windows.Forms.Label();
            this.labelCurrentTime = new System.Windows.Forms.Label();
            this.labelSenderTime = new System.Windows.Forms.Label();
            this.buttonOK = new AddinExpress.AddIns.Templates.CustomControls.CustomButton();
            this.buttonCancel = new AddinExpress.AddIns.Templates.CustomControls.CustomButton();
            this.lineSeparatorBottom = new AddinExpress.AddIns.ObdelixControls.LineSeparator();
            this.comboBoxTimeZone = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelView = new System.Windows.Forms.Label();
            this.comboBoxView = new DevExpress.XtraEditors.ComboBoxEdit();
            this.buttonHelp = new AddinExpress.AddIns.ObdelixControls.Button();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTimeZone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxView.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = true;
            this.labelCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelCaption.Location = new System.Drawing.Point(22, 24);
            this.labelCaption.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCaption.Name = "lCaption";
            this.labelCaption.Size = new System.Drawing.Size(101, 15);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "Set the time zone:";
            // 
            // labelCurrentTimeLeft
            // 
            this.labelCurrentTimeLeft.AutoSize = true;
            this.labelCurrentTimeLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelCurrentTimeLeft.Location = new System.Drawing.Point(22, 89);
            this.labelCurrentTimeLeft.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurrentTimeLeft.Name = "lCurrentTimeLeft";
            this.labelCurrentTimeLeft.Size = new System.Drawing.Size(111, 15);
            this.labelCurrentTimeLeft.TabIndex = 5;
            this.labelCurrentTimeLeft.Text = "Your date and time:";
            // 
            // labelSenderTimeLeft
            // 
            this.labelSenderTimeLeft.AutoSize = true;
            this.labelSenderTimeLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelSenderTimeLeft.Location = new System.Drawing.Point(22, 120);
            this.labelSenderTimeLeft.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSenderTimeLeft.Name = "lSenderTimeLeft";
            this.labelSenderTimeLeft.Size = new System.Drawing.Size(130, 15);
            this.labelSenderTimeLeft.TabIndex = 6;
            this.labelSenderTimeLeft.Text = "Sender\'s date and time:";
            // 
            // labelCurrentTime
            // 
            this.labelCurrentTime.AutoSize = true;
            this.labelCurrentTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelCurrentTime.Location = new System.Drawing.Point(155, 89);
            this.labelCurrentTime.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurrentTime.Name = "lCurrentTime";
            this.labelCurrentTime.Size = new System.Drawing.Size(151, 15);
            this.labelCurrentTime.TabIndex = 7;
            this.labelCurrentTime.Text = "Monday, April 18, 17:57 PM";
            // 
            // labelSenderTime
            // 
            this.labelSenderTime.AutoSize = true;
            this.labelSenderTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelSenderTime.Location = new System.Drawing.Point(155, 120);
            this.labelSenderTime.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSenderTime.Name = "lSenderTime";
            this.labelSenderTime.Size = new System.Drawing.Size(151, 15);
            this.labelSenderTime.TabIndex = 8;
            this.labelSenderTime.Text = "Monday, April 18, 15:57 PM";
            // 
            // buttonOK
            // 
            this.buttonOK.AdditionalLeftIndent = 0;
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.BackgroundColor = System.Drawing.Color.Transparent;
            this.buttonOK.Badge = -1;
            this.buttonOK.BordersColor = System.Drawing.Color.Transparent;
            this.buttonOK.Caption = "OK";
            this.buttonOK.DisabledBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.DisabledBordersColor = System.Drawing.Color.Transparent;
            this.buttonOK.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
            this.buttonOK.DrawDisabledImage = true;
            this.buttonOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonOK.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.buttonOK.HighlitedBordersColor = System.Drawing.Color.Transparent;
            this.buttonOK.Image = null;
            this.buttonOK.ImageAlignment = Templates.CustomControls.CustomButtonImageAlignment.LeftCenter;
            this.buttonOK.ImageHeightForAutoSize = -1;
            this.buttonOK.Location = new System.Drawing.Point(294, 237);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Pressed = false;
            this.buttonOK.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.buttonOK.ShowCaption = true;
            this.buttonOK.ShowFocusRectangle = true;
            this.buttonOK.Size = new System.Drawing.Size(84, 24);
            this.buttonOK.Style = Templates.CustomControls.CustomButtonStyle.OfficeApplicationButton;
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.WithArrow = false;
            this.buttonOK.Click += new System.EventHandler(this.onButtonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AdditionalLeftIndent = 0;
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackgroundColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BordersColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Caption = "Cancel";
            this.buttonCancel.DisabledBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DisabledBordersColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
            this.buttonCancel.DrawDisabledImage = true;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.buttonCancel.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.buttonCancel.HighlitedBordersColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageAlignment = Templates.CustomControls.CustomButtonImageAlignment.LeftCenter;
            this.buttonCancel.ImageHeightForAutoSize = -1;
            this.buttonCancel.Location = new System.Drawing.Point(384, 237);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Pressed = false;
            this.buttonCancel.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.buttonCancel.ShowCaption = true;
            this.buttonCancel.ShowFocusRectangle = true;
            this.buttonCancel.Size = new System.Drawing.Size(84, 24);
            this.buttonCancel.Style = Templates.CustomControls.CustomButtonStyle.OfficeCheckGroupButton;
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonClose_Click);
            // 
            // lineSeparatorBottom
            // 
            this.lineSeparatorBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineSeparatorBottom.Location = new System.Drawing.Point(6, 222);
            this.lineSeparatorBottom.Name = "lineControlBottom";
            this.lineSeparatorBottom.Size = new System.Drawing.Size(477, 3);
            this.lineSeparatorBottom.TabIndex = 11;
            this.lineSeparatorBottom.TabStop = false;
            // 
            // comboBoxTimeZone
            // 
            this.comboBoxTimeZone.Location = new System.Drawing.Point(24, 50);
            this.comboBoxTimeZone.Name = "cbTimeZone";
            this.comboBoxTimeZone.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.comboBoxTimeZone.Properties.Appearance.Options.UseFont = true;
            this.comboBoxTimeZone.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxTimeZone.Properties.AppearanceDisabled.Options.UseFont = true;
            this.comboBoxTimeZone.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxTimeZone.Properties.AppearanceDropDown.Options.UseFont = true;
            this.comboBoxTimeZone.Properties.AppearanceFocused.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxTimeZone.Properties.AppearanceFocused.Options.UseFont = true;
            this.comboBoxTimeZone.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxTimeZone.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.comboBoxTimeZone.Properties.AutoHeight = false;
            this.comboBoxTimeZone.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxTimeZone.Properties.DropDownItemHeight = 24;
            this.comboBoxTimeZone.Properties.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Standard;
            this.comboBoxTimeZone.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxTimeZone.Size = new System.Drawing.Size(444, 24);
            this.comboBoxTimeZone.TabIndex = 0;
            this.comboBoxTimeZone.SelectedIndexChanged += new System.EventHandler(this.onComboBoxTimeZone_SelectedIndexChanged);
            // 
            // labelView
            // 
            this.labelView.AutoSize = true;
            this.labelView.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelView.Location = new System.Drawing.Point(21, 168);
            this.labelView.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelView.Name = "labelView";
            this.labelView.Size = new System.Drawing.Size(187, 15);
            this.labelView.TabIndex = 14;
            this.labelView.Text = "Choose the view for the Sent field:";
            // 
            // comboBoxView
            // 
            this.comboBoxView.Location = new System.Drawing.Point(213, 164);
            this.comboBoxView.Name = "cbView";
            this.comboBoxView.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.comboBoxView.Properties.Appearance.Options.UseFont = true;
            this.comboBoxView.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxView.Properties.AppearanceDisabled.Options.UseFont = true;
            this.comboBoxView.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxView.Properties.AppearanceDropDown.Options.UseFont = true;
            this.comboBoxView.Properties.AppearanceFocused.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxView.Properties.AppearanceFocused.Options.UseFont = true;
            this.comboBoxView.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.comboBoxView.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.comboBoxView.Properties.AutoHeight = false;
            this.comboBoxView.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxView.Properties.DropDownItemHeight = 24;
            this.comboBoxView.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxView.Size = new System.Drawing.Size(255, 24);
            this.comboBoxView.TabIndex = 1;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Badge = -1;
            this.buttonHelp.Image = ((System.Drawing.Image)(resources.GetObject("buttonHelp.Image")));
            this.buttonHelp.Location = new System.Drawing.Point(24, 237);
            this.buttonHelp.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Pressed = false;
            this.buttonHelp.Size = new System.Drawing.Size(24, 24);
            this.buttonHelp.ButtonType = AddinExpress.AddIns.ObdelixControls.ButtonType.btOfficeIcon;
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.WithArrow = false;
            this.buttonHelp.Click += new System.EventHandler(this.onHelpClick);
            // 
            // fTimeZoneSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.ClientSize = new System.Drawing.Size(492, 276);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.comboBoxView);
            this.Controls.Add(this.labelView);
            this.Controls.Add(this.comboBoxTimeZone);
            this.Controls.Add(this.lineSeparatorBottom);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelSenderTime);
            this.Controls.Add(this.labelCurrentTime);
            this.Controls.Add(this.labelSenderTimeLeft);
            this.Controls.Add(this.labelCurrentTimeLeft);
            this.Controls.Add(this.labelCaption);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fTimeZoneSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customize sender\'s time zone";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.on_FormClosing);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTimeZone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxView.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
