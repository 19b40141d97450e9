/*
 * Dialog for choosing how the Sent field is displayed. When it is shown, it fills a read-only
 * combo with two sample strings built from a dummy SenderTimeZoneInfo and selects the saved
 * SentViewType. OK writes the combo's index back as the new SentViewType, while Cancel and Escape
 * close without saving. The item order, Period then SentTime, is treated as the enum's integer
 * values in both directions. DPI changes re-run the base layout reset and then reapply the combo's
 * heights.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using AddinExpress.MSO;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Templates.CustomControls;
using AddinExpress.AddIns.ObdelixControls;
using AddinExpress.AddIns.olSenderTimeZone;

namespace AddinExpress.AddIns.olSenderTimeZone
{
  [ComVisible(false)]
  public class SettingsForm : AddinExpress.AddIns.Templates.CommonFormOutlook
  {
    private System.ComponentModel.IContainer components;
    private AddinExpress.AddIns.Templates.CustomControls.CustomButton buttonOK;
    private AddinExpress.AddIns.Templates.CustomControls.CustomButton buttonCancel;
    private AddinExpress.AddIns.ObdelixControls.LineSeparator lineSeparatorBottom;
    private System.Windows.Forms.Label labelView;
    private DevExpress.XtraEditors.ComboBoxEdit comboBoxView;
    private AddinExpress.AddIns.ObdelixControls.Button buttonHelp;

    public SettingsForm()
    {
      this.InitializeComponent();

      this.applyLanguage();
      // Stretches the separator to keep equal margins on both sides; with the designer values that
      // is 492 − 6×2 = 480 pixels wide.
      this.lineSeparatorBottom.Size = new Size(this.ClientRectangle.Width - lineSeparatorBottom.Left * 2, 1);

      this.buttonHelp.ImageSprite = DPISprites.Help;

      this.setDPI();
    }

    /// <summary>
    /// Layout is suspended around the reset, and ResumeLayout sits in the finally block so layout
    /// resumes even if ResetDPI throws; setDPI runs after ResetDPI so the combo heights follow the
    /// new DPI.
    /// </summary>
    protected override void OnDPIChanged(int dpi, float dpiFactor)
    {
      base.OnDPIChanged(dpi, dpiFactor);
      try
      {
        this.SuspendLayout();
        this.ResetDPI(base.DPI, base.DPIFactor, true);
        this.setDPI();
      }
      finally
      {
        this.ResumeLayout();
      }
    }

    /// <summary>
    /// Scales the designer's 24-pixel combo and drop-down item heights to the form's current DPI.
    /// </summary>
    private void setDPI()
    {
      this.comboBoxView.Properties.DropDownItemHeight = DPIUtils.GetDPISize(24, base.DPI);
      this.comboBoxView.Height = DPIUtils.GetDPISize(24, base.DPI);
    }

    /// <summary>
    /// Replaces the designer's English texts with the localized strings.
    /// </summary>
    private void applyLanguage()
    {
      #region Translation logic
      #region Translation data
      string ButtonCancel; // "Cancel"
      string ButtonOK; // "OK"
      string labelView; // "Choose the view for the Sent field:"
      string barBtnHelp;
      string barBtnHelpHint;
      #endregion
      ButtonCancel = olSenderTimeZone.Localization.ui.ButtonCancel;
      ButtonOK = olSenderTimeZone.Localization.ui.ButtonOK;
      labelView = olSenderTimeZone.Localization.ui.labelView;
      barBtnHelp = AddinExpress.AddIns.Templates.Localization.ui.barBtnHelp;
      barBtnHelpHint = AddinExpress.AddIns.Templates.Localization.ui.barBtnHelpHint;
      #endregion

      this.labelView.Text = labelView;
      this.buttonOK.Text = ButtonOK;
      this.buttonCancel.Text = ButtonCancel;
      AddinExpress.AddIns.ObdelixControls.Utils.SetTooltip(this.buttonHelp, barBtnHelp, barBtnHelpHint);
    }
    
    // refresh the ViewType dropdown with new translations
    private void refreshViewTypeDropdown()
    {
      // Called from on_Shown, so the sample strings are rebuilt each time the dialog is shown;
      // failures are logged and leave the combo as it was after any step that completed.
      try
      {
        // create a dummy sender's time zone to create the base string
        SenderTimeZoneInfo senderTimeZoneInfo = new SenderTimeZoneInfo();
        // Five hours and seventy seconds before now, giving the sample strings a non-trivial
        // elapsed time.
        senderTimeZoneInfo.SenderSubmitTimeUTC = DateTime.UtcNow.AddHours(-5).AddSeconds(-70);
        senderTimeZoneInfo.SenderTimeZone = Utils.GetSenderTimeZoneFromUTCOffset(-240, senderTimeZoneInfo.SenderSubmitTimeUTC, string.Empty);
        senderTimeZoneInfo.DateState = eDateState.Ready;

        // Clearing first keeps the two indices fixed at 0 and 1 for the cast in both directions.
        comboBoxView.Properties.Items.Clear();

        comboBoxView.Properties.Items.Add(senderTimeZoneInfo.GetSentString(SentViewType.Period));
        comboBoxView.Properties.Items.Add(senderTimeZoneInfo.GetSentString(SentViewType.SentTime, true));
                
        // The saved enum value is used directly as the index, so it must be 0 or 1 to match an
        // item.
        comboBoxView.SelectedIndex = (int)AddinSettingsNew.SentViewType;
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("SettingsForm.refreshViewTypeDropdown", x);
      }
    }
    #region Event handlers
    private void on_Shown(object sender, EventArgs e)
    {
      try
      {
        this.refreshViewTypeDropdown();
        this.buttonOK.Focus();
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("SettingsForm.onShown", x);
      }
    }

    private void onButtonClose_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void on_KeyDown(object sender, KeyEventArgs e)
    {
      // Reaches the form before the focused control because KeyPreview is set to true in the
      // designer.
      if (e.KeyCode == Keys.Escape) this.Close();
    }

    private void onButtonOK_Click(object sender, EventArgs e)
    {
      try
      {
        // The setter writes the index to the registry as a DWORD at once; the form closes only
        // after that write succeeds.
        AddinSettingsNew.SentViewType = (SentViewType)comboBoxView.SelectedIndex;
        this.Close();
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("SettingsForm.onOKClick", x);
      }
    }

    private void onButtonHelp_Click(object sender, EventArgs e)
    {
      // Opens the localized help address through the shell's default handler.
      System.Diagnostics.Process.Start(olSenderTimeZone.Localization.strings.ProductHelpLink);
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
      this.buttonOK = new AddinExpress.AddIns.Templates.CustomControls.CustomButton();
      this.buttonCancel = new AddinExpress.AddIns.Templates.CustomControls.CustomButton();
      this.lineSeparatorBottom = new AddinExpress.AddIns.ObdelixControls.LineSeparator();
      this.labelView = new System.Windows.Forms.Label();
      this.comboBoxView = new DevExpress.XtraEditors.ComboBoxEdit();
      this.buttonHelp = new AddinExpress.AddIns.ObdelixControls.Button();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxView.Properties)).BeginInit();
      this.SuspendLayout();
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
      this.buttonOK.DisabledTextColor = System.Drawing.Color.FromArgb(152, 152, 152);
      this.buttonOK.DrawDisabledImage = true;
      this.buttonOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonOK.HighlightedBackColor = System.Drawing.Color.FromArgb(205, 230, 247);
      this.buttonOK.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonOK.Image = null;
      this.buttonOK.ImageAlignment = AddinExpress.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonOK.ImageHeightForAutoSize = -1;
      this.buttonOK.Location = new System.Drawing.Point(294, 103);
      this.buttonOK.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Pressed = false;
      this.buttonOK.PressedBackColor = System.Drawing.Color.FromArgb(146, 192, 224);
      this.buttonOK.ShowCaption = true;
      this.buttonOK.ShowFocusRectangle = true;
      this.buttonOK.Size = new System.Drawing.Size(84, 24);
      this.buttonOK.Style = AddinExpress.AddIns.Templates.CustomControls.CustomButtonStyle.OK;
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
      this.buttonCancel.DisabledTextColor = System.Drawing.Color.FromArgb(152, 152, 152);
      this.buttonCancel.DrawDisabledImage = true;
      this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
      this.buttonCancel.HighlightedBackColor = System.Drawing.Color.FromArgb(205, 230, 247);
      this.buttonCancel.HighlitedBordersColor = System.Drawing.Color.Transparent;
      this.buttonCancel.Image = null;
      this.buttonCancel.ImageAlignment = AddinExpress.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
      this.buttonCancel.ImageHeightForAutoSize = -1;
      this.buttonCancel.Location = new System.Drawing.Point(384, 103);
      this.buttonCancel.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Pressed = false;
      this.buttonCancel.PressedBackColor = System.Drawing.Color.FromArgb(146, 192, 224);
      this.buttonCancel.ShowCaption = true;
      this.buttonCancel.ShowFocusRectangle = true;
      this.buttonCancel.Size = new System.Drawing.Size(84, 24);
      this.buttonCancel.Style = AddinExpress.AddIns.Templates.CustomControls.CustomButtonStyle.Cancel;
      this.buttonCancel.TabIndex = 4;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.WithArrow = false;
      this.buttonCancel.Click += new System.EventHandler(this.onButtonClose_Click);
      // 
      // lineSeparatorBottom
      // 
      this.lineSeparatorBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lineSeparatorBottom.Location = new System.Drawing.Point(6, 88);
      this.lineSeparatorBottom.Name = "lineControlBottom";
      this.lineSeparatorBottom.Size = new System.Drawing.Size(477, 3);
      this.lineSeparatorBottom.TabIndex = 11;
      this.lineSeparatorBottom.TabStop = false;
      // 
      // labelView
      // 
      this.labelView.AutoSize = true;
      this.labelView.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
      this.labelView.Location = new System.Drawing.Point(21, 38);
      this.labelView.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.labelView.Name = "labelView";
      this.labelView.Size = new System.Drawing.Size(187, 15);
      this.labelView.TabIndex = 14;
      this.labelView.Text = "Choose the view for the Sent field:";
      // 
      // comboBoxView
      // 
      this.comboBoxView.Location = new System.Drawing.Point(213, 34);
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
      this.comboBoxView.Properties.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Standard;
      this.comboBoxView.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.comboBoxView.Size = new System.Drawing.Size(255, 24);
      this.comboBoxView.TabIndex = 1;
      // 
      // buttonHelp
      // 
      this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonHelp.Badge = -1;
      this.buttonHelp.Image = ((System.Drawing.Image)(resources.GetObject("buttonHelp.Image")));
      this.buttonHelp.Location = new System.Drawing.Point(24, 103);
      this.buttonHelp.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Pressed = false;
      this.buttonHelp.Size = new System.Drawing.Size(24, 24);
      this.buttonHelp.ButtonType = AddinExpress.AddIns.ObdelixControls.ButtonType.Image;
      this.buttonHelp.TabIndex = 2;
      this.buttonHelp.WithArrow = false;
      this.buttonHelp.Click += new System.EventHandler(this.onButtonHelp_Click);
      // 
      // SettingsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
      this.ClientSize = new System.Drawing.Size(492, 142);
      this.Controls.Add(this.buttonHelp);
      this.Controls.Add(this.comboBoxView);
      this.Controls.Add(this.labelView);
      this.Controls.Add(this.lineSeparatorBottom);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Margin = new System.Windows.Forms.Padding(2);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Customize sender\'s time zone";
      this.Shown += new System.EventHandler(this.on_Shown);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxView.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

  }


}
