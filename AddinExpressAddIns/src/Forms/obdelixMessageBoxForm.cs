/*
 * Shows a modal message box built from WinForms and DevExpress controls, in place of the standard
 * one. The static Show method creates the form and puts the text in either the plain label or the
 * hyperlink label. It then grows the form to fit the text and the optional checkbox, picks an
 * icon, and sets which of the three fixed buttons are shown, with their results and their Enter
 * and Esc roles. Finally it runs ShowDialog and copies the checkbox state back through a ref
 * parameter. OnSizeChanged keeps the separator line in step with the bottom panel. A link click
 * can close the dialog before the link is opened.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace AddinExpress.AddIns.Forms
{
	/// <summary>
	/// Three fixed buttons are reused for every layout: buttonYes acts as OK or Yes, buttonNo as
	/// No, and buttonCancel as Cancel. All three are anchored bottom-right, so they follow the
	/// form's right edge when it is resized.
	/// </summary>
	public class obdelixMessageBoxForm : Form
	{
		/// <summary>
		/// Nothing shown assigns this, so Dispose skips it while it is null and only calls the
		/// base.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBoxImage;
		private DevExpress.XtraEditors.LabelControl labelText;
		private DevExpress.XtraEditors.PanelControl panelTop;
		private DevExpress.XtraEditors.PanelControl panelBottom;
		private DevExpress.XtraEditors.SimpleButton buttonCancel;
		private DevExpress.XtraEditors.SimpleButton buttonYes;
		private DevExpress.XtraEditors.CheckEdit checkEditDontShow;
		private DevExpress.XtraEditors.SimpleButton buttonNo;
		private AddinExpress.AddIns.Templates.CustomControls.LineControl lineTop;
		private DevExpress.XtraEditors.HyperlinkLabelControl labelTextLink;
		/// <summary>
		/// Copied from Show's closeDialogWhenClickLink before ShowDialog runs, because
		/// OnHyperlinkClick reads it while the dialog is open.
		/// </summary>
		private bool internalCloseDialogWhenClickLink;

		/// <summary>
		/// The components are released only when disposing is true, that is, when called through
		/// Dispose() rather than from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBoxImage = new System.Windows.Forms.PictureBox();
			this.labelText = new DevExpress.XtraEditors.LabelControl();
			this.panelTop = new DevExpress.XtraEditors.PanelControl();
			this.labelTextLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
			this.panelBottom = new DevExpress.XtraEditors.PanelControl();
			this.lineTop = new AddinExpress.AddIns.Templates.CustomControls.LineControl();
			this.checkEditDontShow = new DevExpress.XtraEditors.CheckEdit();
			this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.buttonYes = new DevExpress.XtraEditors.SimpleButton();
			this.buttonNo = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
			this.panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDontShow.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxImage
			// 
			this.pictureBoxImage.Location = new System.Drawing.Point(17, 23);
			this.pictureBoxImage.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxImage.Name = "pictureBoxImage";
			this.pictureBoxImage.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxImage.TabIndex = 0;
			this.pictureBoxImage.TabStop = false;
			// 
			// labelText
			// 
			this.labelText.AllowHtmlString = true;
			this.labelText.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelText.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
			this.labelText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.labelText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelText.Location = new System.Drawing.Point(66, 25);
			this.labelText.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(328, 30);
			this.labelText.TabIndex = 1;
			this.labelText.Text = "Please note that you will not be able to undo the changes. \r\nWould you like to c" +
    "reate a backup copy of the worksheet?";
			// 
			// panelTop
			// 
			this.panelTop.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.panelTop.Appearance.Options.UseBackColor = true;
			this.panelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelTop.Controls.Add(this.labelTextLink);
			this.panelTop.Controls.Add(this.labelText);
			this.panelTop.Controls.Add(this.pictureBoxImage);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.LookAndFeel.SkinName = "Blue_buttons";
			this.panelTop.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelTop.LookAndFeel.UseWindowsXPTheme = true;
			this.panelTop.Margin = new System.Windows.Forms.Padding(0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Padding = new System.Windows.Forms.Padding(25, 25, 25, 0);
			this.panelTop.Size = new System.Drawing.Size(412, 85);
			this.panelTop.TabIndex = 1;
			// 
			// labelTextLink
			// 
			this.labelTextLink.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelTextLink.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
			this.labelTextLink.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.labelTextLink.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.labelTextLink.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelTextLink.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelTextLink.Location = new System.Drawing.Point(66, 25);
			this.labelTextLink.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
			this.labelTextLink.Name = "labelTextLink";
			this.labelTextLink.Size = new System.Drawing.Size(328, 30);
			this.labelTextLink.TabIndex = 1;
			this.labelTextLink.Text = "Please note that you will not be able to undo the changes. ";
			this.labelTextLink.Visible = false;
			this.labelTextLink.HyperlinkClick += new HyperlinkClickEventHandler(this.OnHyperlinkClick);
			// 
			// panelBottom
			// 
			this.panelBottom.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.panelBottom.Appearance.Options.UseBackColor = true;
			this.panelBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelBottom.Controls.Add(this.lineTop);
			this.panelBottom.Controls.Add(this.checkEditDontShow);
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Controls.Add(this.buttonYes);
			this.panelBottom.Controls.Add(this.buttonNo);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 85);
			this.panelBottom.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelBottom.LookAndFeel.UseWindowsXPTheme = true;
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(412, 51);
			this.panelBottom.TabIndex = 2;
			// 
			// lineTop
			// 
			this.lineTop.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
			this.lineTop.LineColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
			this.lineTop.Location = new System.Drawing.Point(6, 1);
			this.lineTop.Name = "lineTop";
			this.lineTop.Size = new System.Drawing.Size(400, 1);
			this.lineTop.TabIndex = 13;
			this.lineTop.TabStop = false;
			// 
			// checkEditDontShow
			// 
			this.checkEditDontShow.Location = new System.Drawing.Point(16, 16);
			this.checkEditDontShow.Name = "checkEditDontShow";
			this.checkEditDontShow.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.checkEditDontShow.Properties.Appearance.Options.UseFont = true;
			this.checkEditDontShow.Properties.AutoWidth = true;
			this.checkEditDontShow.Properties.Caption = "Do not show this message again\u200B";
			this.checkEditDontShow.Properties.LookAndFeel.SkinName = "Blue_buttons";
			this.checkEditDontShow.Size = new System.Drawing.Size(193, 19);
			this.checkEditDontShow.TabIndex = 0;
			this.checkEditDontShow.Visible = false;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonCancel.Appearance.Options.UseFont = true;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(316, 14);
			this.buttonCancel.LookAndFeel.SkinName = "White_buttons";
			this.buttonCancel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(78, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonYes
			// 
			this.buttonYes.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonYes.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonYes.Appearance.Options.UseFont = true;
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonYes.Location = new System.Drawing.Point(232, 14);
			this.buttonYes.LookAndFeel.SkinName = "Blue_buttons";
			this.buttonYes.LookAndFeel.UseDefaultLookAndFeel = false;
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(78, 24);
			this.buttonYes.TabIndex = 2;
			this.buttonYes.Text = "OK";
			// 
			// buttonNo
			// 
			this.buttonNo.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNo.Location = new System.Drawing.Point(248, 14);
			this.buttonNo.LookAndFeel.SkinName = "White_buttons";
			this.buttonNo.LookAndFeel.UseDefaultLookAndFeel = false;
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(78, 24);
			this.buttonNo.TabIndex = 1;
			this.buttonNo.Text = "button1";
			this.buttonNo.Visible = false;
			// 
			// obdelixMessageBoxForm
			// 
			this.AcceptButton = this.buttonYes;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(412, 136);
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panelBottom);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "obdelixMessageBoxForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "obdelixMessageBoxForm";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
			this.panelTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
			this.panelBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkEditDontShow.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only builds the designer controls. All per-message text, sizing and button setup happens
		/// in Show, so a form created directly shows the designer placeholder text.
		/// </summary>
		public obdelixMessageBoxForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// For example, with the designer panel width of 412 and an inset of 6, the width is 412 -
		/// 2 * 6 = 400, which matches the designer's line size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The separator keeps an equal inset on both sides of the bottom panel.
			this.lineTop.Width = this.panelBottom.Width - this.lineTop.Location.X * 2;
		}

		/// <summary>
		/// Shows a modal message box and returns the DialogResult of the button that closed it.
		/// checkValue sets the checkbox's starting state and gets its final state back; the
		/// checkbox is shown only when checkCaption is not null or empty.
		/// </summary>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string checkCaption, ref bool checkValue, bool showLink = false, bool closeDialogWhenClickLink = false)
		{
			// Assigned inside the using block so that it can still be returned after the form has
			// been disposed.
			DialogResult result = DialogResult.None;
            // nx is used only when a checkbox caption is given.
            int dx, nx;

            // The form is disposed after the dialog closes, so its state must be read inside this
            // block.
            using (obdelixMessageBoxForm obdelixMessageBoxForm = new obdelixMessageBoxForm())
			{
				obdelixMessageBoxForm.internalCloseDialogWhenClickLink = closeDialogWhenClickLink;
				obdelixMessageBoxForm.Text = caption;

                // dx is the designer gap between the OK and Cancel buttons (316 - (232 + 78) = 6
                // px); every button placed later keeps this same spacing.
                dx = obdelixMessageBoxForm.buttonCancel.Left - obdelixMessageBoxForm.buttonYes.Right;

				// Exactly one of the two labels is shown. Both sit at 66,25 with the same 328x30
				// size, so either fills the same spot.
				obdelixMessageBoxForm.labelText.Visible = !showLink;
				obdelixMessageBoxForm.labelTextLink.Visible = showLink;

                // This is the outer form size, borders and title bar included, so adding the
                // label's growth to it enlarges the whole window by the same amount.
                Size newSz = obdelixMessageBoxForm.Size;
                // These start at the full form size and hold the new absolute size, not a
                // difference. Only the extra width and height the text needs beyond the designer
                // label size are added.
                int newWidth = newSz.Width, newHeight = newSz.Height;

                if (showLink == false)
                {
                    Size curSz = obdelixMessageBoxForm.labelText.Size;
                    obdelixMessageBoxForm.labelText.Text = text;
                    // The text must be assigned before CalcBestSize, because the measurement is of
                    // the label's current content. labelText has AllowHtmlString set, so the
                    // formatted text is what gets measured.
                    Size calcSz = obdelixMessageBoxForm.labelText.CalcBestSize();

                    // The label only grows. Short text keeps the designer size of 328x30, so the
                    // dialog never gets smaller than its layout.
                    if (calcSz.Width > curSz.Width)
                    {
                        newWidth = newWidth + calcSz.Width - curSz.Width;
                    }
                    if (calcSz.Height > curSz.Height)
                    {
                        newHeight = newHeight + calcSz.Height - curSz.Height;
                    }

                    // For example, a measured 400x20 against 328x30 gives a label of 400x30: each
                    // side takes the larger value.
                    obdelixMessageBoxForm.labelText.Size = new System.Drawing.Size(calcSz.Width > curSz.Width ? calcSz.Width : curSz.Width, calcSz.Height > curSz.Height ? calcSz.Height : curSz.Height);
                }
                else
                {
                    // The link label is set to NoWrap, so long text here grows the width rather
                    // than the height.
                    Size curSz = obdelixMessageBoxForm.labelTextLink.Size;
                    obdelixMessageBoxForm.labelTextLink.Text = text;
                    Size calcSz = obdelixMessageBoxForm.labelTextLink.CalcBestSize();

                    if (calcSz.Width > curSz.Width)
                    {
                        newWidth = newWidth + calcSz.Width - curSz.Width;
                    }
                    if (calcSz.Height > curSz.Height)
                    {
                        newHeight = newHeight + calcSz.Height - curSz.Height;
                    }

                    obdelixMessageBoxForm.labelTextLink.Size = new System.Drawing.Size(calcSz.Width > curSz.Width ? calcSz.Width : curSz.Width, calcSz.Height > curSz.Height ? calcSz.Height : curSz.Height);
                }

				if (!string.IsNullOrEmpty(checkCaption))
				{
                    // The caption is set before Right is read below, because the checkbox uses
                    // AutoWidth and its width depends on the caption.
                    obdelixMessageBoxForm.checkEditDontShow.Text = checkCaption;

                    // Minimum width needed to fit the checkbox on the left and the visible buttons
                    // on the right, including the right margin after the Cancel button.
                    nx = obdelixMessageBoxForm.checkEditDontShow.Right + dx + (obdelixMessageBoxForm.Width - obdelixMessageBoxForm.buttonCancel.Right);
                    // Three buttons take three widths plus two gaps, and other layouts are sized
                    // for two. For example, with 78 px buttons and a 6 px gap, YesNoCancel adds 3
                    // * 78 + 2 * 6 = 246 px.
                    if (buttons == MessageBoxButtons.YesNoCancel)
                        nx += obdelixMessageBoxForm.buttonCancel.Width * 3 + dx * 2;
                    else
                        nx += obdelixMessageBoxForm.buttonCancel.Width * 2 + dx;

                    // The form only grows to fit the checkbox. It never shrinks below the width
                    // already worked out from the text.
                    if (newWidth < nx)
                        newWidth = nx;
				}

                // Resizing here moves the bottom-right anchored buttons, so the button positions
                // below must be read after this line.
                obdelixMessageBoxForm.Size = new System.Drawing.Size(newWidth, newHeight);

                // Set directly as well as in OnSizeChanged, so the separator matches the bottom
                // panel after the resize.
                obdelixMessageBoxForm.lineTop.Width = obdelixMessageBoxForm.panelBottom.Width - obdelixMessageBoxForm.lineTop.Left * 2;

				// Error and Stop share Hand's value, Warning shares Exclamation's, and Information
				// shares Asterisk's, so those names reach the same cases.
				switch (icon)
				{
					case MessageBoxIcon.Hand:
						obdelixMessageBoxForm.pictureBoxImage.Image = Common.DPIImages.Error;
						break;
					case MessageBoxIcon.Question:
						obdelixMessageBoxForm.pictureBoxImage.Image = Common.DPIImages.Question;
						break;
					case MessageBoxIcon.Exclamation:
						obdelixMessageBoxForm.pictureBoxImage.Image = Common.DPIImages.Warning;
						break;
					case MessageBoxIcon.Asterisk:
						obdelixMessageBoxForm.pictureBoxImage.Image = Common.DPIImages.Informer;
						break;
					// With no icon, the text moves left into the icon's place so there is no empty
					// gap.
					default:
						// Only X changes, from 66 to 17 in the designer layout. The label keeps
						// its width.
						obdelixMessageBoxForm.pictureBoxImage.Visible = false;
						if (!showLink)
						{
							obdelixMessageBoxForm.labelText.Location = new System.Drawing.Point(obdelixMessageBoxForm.pictureBoxImage.Location.X, obdelixMessageBoxForm.labelText.Location.Y);
						}
						else
						{
							obdelixMessageBoxForm.labelTextLink.Location = new System.Drawing.Point(obdelixMessageBoxForm.pictureBoxImage.Location.X, obdelixMessageBoxForm.labelTextLink.Location.Y);
						}
						break;
				}

				// All three start hidden, so each branch below shows only the buttons it uses.
				obdelixMessageBoxForm.buttonYes.Visible = false;
				obdelixMessageBoxForm.buttonNo.Visible = false;
				obdelixMessageBoxForm.buttonCancel.Visible = false;

				if (buttons == MessageBoxButtons.YesNoCancel)
				{
					// buttonYes has DialogResult OK from the designer, so it is switched to Yes
					// here. The captions come from the localization resources.
					obdelixMessageBoxForm.buttonYes.DialogResult = DialogResult.Yes;
					obdelixMessageBoxForm.buttonYes.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonYes;
					obdelixMessageBoxForm.buttonYes.TabIndex = 1;
					obdelixMessageBoxForm.buttonNo.DialogResult = DialogResult.No;
					obdelixMessageBoxForm.buttonNo.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonNo;
					obdelixMessageBoxForm.buttonNo.TabIndex = 2;
					obdelixMessageBoxForm.buttonCancel.DialogResult = DialogResult.Cancel;
					obdelixMessageBoxForm.buttonCancel.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonCancel;
					obdelixMessageBoxForm.buttonCancel.TabIndex = 3;
					// Esc and the window's close box then return Cancel.
					obdelixMessageBoxForm.CancelButton = obdelixMessageBoxForm.buttonCancel;
					
                    // Any other default-button value leaves AcceptButton as the designer set it,
                    // on buttonYes.
                    switch (defaultButton)
					{
						case MessageBoxDefaultButton.Button1:
							obdelixMessageBoxForm.AcceptButton = obdelixMessageBoxForm.buttonYes;
							break;
						case MessageBoxDefaultButton.Button2:
							obdelixMessageBoxForm.AcceptButton = obdelixMessageBoxForm.buttonNo;
							break;
						case MessageBoxDefaultButton.Button3:
							obdelixMessageBoxForm.AcceptButton = obdelixMessageBoxForm.buttonCancel;
							break;
					}

					// Buttons are laid out right to left from Cancel, which stays anchored, with
					// dx between each pair.
					obdelixMessageBoxForm.buttonNo.Location = new System.Drawing.Point(obdelixMessageBoxForm.buttonCancel.Left - dx - obdelixMessageBoxForm.buttonNo.Width, obdelixMessageBoxForm.buttonNo.Top);
					// Example with the designer positions: Cancel at 316 puts No at 316 - 6 - 78 =
					// 232 and Yes at 232 - 6 - 78 = 148.
					obdelixMessageBoxForm.buttonYes.Location = new System.Drawing.Point(obdelixMessageBoxForm.buttonNo.Left - dx - obdelixMessageBoxForm.buttonYes.Width, obdelixMessageBoxForm.buttonYes.Top);
					obdelixMessageBoxForm.buttonNo.Visible = true;
					obdelixMessageBoxForm.buttonYes.Visible = true;
					obdelixMessageBoxForm.buttonCancel.Visible = true;
				}
				else if (buttons == MessageBoxButtons.YesNo)
				{
					// buttonCancel stays hidden in this layout.
					obdelixMessageBoxForm.buttonYes.DialogResult = DialogResult.Yes;
					obdelixMessageBoxForm.buttonYes.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonYes;
					obdelixMessageBoxForm.buttonYes.TabIndex = 1;
					obdelixMessageBoxForm.buttonNo.DialogResult = DialogResult.No;
					obdelixMessageBoxForm.buttonNo.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonNo;
					obdelixMessageBoxForm.buttonNo.TabIndex = 2;
					// Only Button2 makes No the default. Any other value makes Yes the default.
					obdelixMessageBoxForm.AcceptButton = defaultButton == MessageBoxDefaultButton.Button2 ? obdelixMessageBoxForm.buttonNo : obdelixMessageBoxForm.buttonYes;
					// With no Cancel button, Esc and closing the window return No.
					obdelixMessageBoxForm.CancelButton = obdelixMessageBoxForm.buttonNo;

					// No takes Cancel's place at the right edge, and the Cancel button stays
					// hidden.
					obdelixMessageBoxForm.buttonNo.Location = new System.Drawing.Point(obdelixMessageBoxForm.buttonCancel.Left, obdelixMessageBoxForm.buttonNo.Top);
					// With No at 316, Yes lands at 316 - 6 - 78 = 232.
					obdelixMessageBoxForm.buttonYes.Location = new System.Drawing.Point(obdelixMessageBoxForm.buttonNo.Left - dx - obdelixMessageBoxForm.buttonYes.Width, obdelixMessageBoxForm.buttonYes.Top);
					obdelixMessageBoxForm.buttonNo.Visible = true;
					obdelixMessageBoxForm.buttonYes.Visible = true;
				}
				else if (buttons == MessageBoxButtons.OKCancel)
				{
					// buttonNo stays hidden, and buttonYes is relabelled OK.
					obdelixMessageBoxForm.buttonYes.DialogResult = DialogResult.OK;
					obdelixMessageBoxForm.buttonYes.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonOK;
					obdelixMessageBoxForm.buttonYes.TabIndex = 1;
					obdelixMessageBoxForm.buttonCancel.DialogResult = DialogResult.Cancel;
					obdelixMessageBoxForm.buttonCancel.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonCancel;
					obdelixMessageBoxForm.buttonCancel.TabIndex = 2;
					// Button2 makes Cancel the default. Any other value makes OK the default.
					obdelixMessageBoxForm.AcceptButton = defaultButton == MessageBoxDefaultButton.Button2 ? obdelixMessageBoxForm.buttonCancel : obdelixMessageBoxForm.buttonYes;
					obdelixMessageBoxForm.CancelButton = obdelixMessageBoxForm.buttonCancel;

					obdelixMessageBoxForm.buttonYes.Location = new System.Drawing.Point(obdelixMessageBoxForm.buttonCancel.Location.X - dx - obdelixMessageBoxForm.buttonYes.Width, obdelixMessageBoxForm.buttonYes.Top);
					obdelixMessageBoxForm.buttonYes.Visible = true;
					obdelixMessageBoxForm.buttonCancel.Visible = true;
				}
				else if (buttons == MessageBoxButtons.OK)
				{
					// Only buttonYes is used, so Enter and Esc both reach it.
					obdelixMessageBoxForm.buttonYes.DialogResult = DialogResult.OK;
					obdelixMessageBoxForm.buttonYes.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonOK;
					obdelixMessageBoxForm.buttonYes.TabIndex = 1;
					obdelixMessageBoxForm.AcceptButton = obdelixMessageBoxForm.buttonYes;
					// Esc maps to OK, because OK is the only button shown.
					obdelixMessageBoxForm.CancelButton = obdelixMessageBoxForm.buttonYes;
					// OK moves into Cancel's place at the right edge, which stays anchored.
					obdelixMessageBoxForm.buttonYes.Location = new System.Drawing.Point(obdelixMessageBoxForm.buttonCancel.Left, obdelixMessageBoxForm.buttonYes.Top);
					obdelixMessageBoxForm.buttonYes.Visible = true;
				}
				// This is a second check because the caption is set here again, together with the
				// starting state from checkValue.
				if (!string.IsNullOrEmpty(checkCaption))
				{
					// The checkbox takes the first tab stop; the focus goes to the default button
					// below.
					obdelixMessageBoxForm.checkEditDontShow.TabIndex = 0;
					obdelixMessageBoxForm.checkEditDontShow.Checked = checkValue;
					obdelixMessageBoxForm.checkEditDontShow.Text = checkCaption;
					obdelixMessageBoxForm.checkEditDontShow.Visible = true;
					// Moves focus forward to the next tab stop after the checkbox, wrapping if
					// needed. The ActiveControl line below then sets the focus to the default
					// button anyway.
					obdelixMessageBoxForm.SelectNextControl(obdelixMessageBoxForm.checkEditDontShow, true, true, false, true);
				}
				// The default button takes the focus, so Enter answers it.
				obdelixMessageBoxForm.ActiveControl = (Control)obdelixMessageBoxForm.AcceptButton;
				// Blocks until a button with a DialogResult is clicked, Esc is pressed, or the
				// form closes. Closing a modal form with Close, as the link handler can, returns
				// Cancel.
				result = obdelixMessageBoxForm.ShowDialog(owner);
				// checkValue is written back whatever button closed the dialog, including Cancel
				// or Esc.
				checkValue = obdelixMessageBoxForm.checkEditDontShow.Checked;
			}
			// Returns the value captured before disposal, or None if it was never set.
			return result;
		}

		/// <summary>
		/// e.Link is the link target taken from the hyperlink label's text.
		/// </summary>
		private void OnHyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			// Marks the link as visited so the label draws it in its visited style.
			this.labelTextLink.LinkVisited = true;
			// The dialog is closed before the link opens, when the caller asked for that. The link
			// is opened in both cases.
			if (this.internalCloseDialogWhenClickLink)
			{
				// Close does not stop this handler: ShowDialog returns only after the handler
				// finishes, so Process.Start below still runs.
				this.Close();
			}
			// e.Link is passed to Process.Start, so it opens with whatever handler the shell has
			// for it.
			Process.Start(e.Link);
		}
	}
}
