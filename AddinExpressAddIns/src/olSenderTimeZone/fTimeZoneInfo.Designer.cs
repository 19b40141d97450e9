using System;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.OL;
using AddinExpress.MSO;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.ObdelixControls;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.Styles;
using AddinExpress.AddIns.Styles.Controls;
using AddinExpress.AddIns.Styles.Paramitrics;
using AddinExpress.AddIns.Styles.Painters;
using AddinExpress.AddIns.Styles.Painters.ControlParts;
using AddinExpress.AddIns.Styles.Painters.ControlParts.Paramitrics;
using AddinExpress.AddIns.Utility;
using AddinExpress.AddIns.olSenderTimeZone.Localization;
using AddinExpress.AddIns.Templates.CustomControls;

namespace AddinExpress.AddIns.olSenderTimeZone
{
    public partial class fTimeZoneInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AddinExpress.AddIns.ObdelixControls.LineSeparator lineControlBottom;
        private AddinExpress.AddIns.ObdelixControls.Button buttonMenu;
        private AddinExpress.AddIns.ObdelixControls.Button buttonActivate;
        private AddinExpress.AddIns.ObdelixControls.SimplePanel panelButtons;
        private AddinExpress.AddIns.ObdelixControls.SimplePanel panelControls;
        private AddinExpress.AddIns.Templates.CustomControls.CustomButton buttonTime;
        private AddinExpress.AddIns.ObdelixControls.ContextMenu contextMenu;
        private AddinExpress.AddIns.ObdelixControls.ContextMenuItem contextHome;
        private AddinExpress.AddIns.ObdelixControls.ContextMenuSeparator customToolStripSeparator1;
        private AddinExpress.AddIns.ObdelixControls.ContextMenuItem contextHelp;
        private AddinExpress.AddIns.ObdelixControls.ContextMenuItem contextSupport;
        private AddinExpress.AddIns.ObdelixControls.ContextMenuItem contextAbout;
        private AddinExpress.AddIns.ObdelixControls.SimpleLabel labelSent;
        
        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fTimeZoneInfo));
            this.panelButtons = new AddinExpress.AddIns.ObdelixControls.SimplePanel();
            this.buttonActivate = new AddinExpress.AddIns.ObdelixControls.Button();
            this.buttonMenu = new AddinExpress.AddIns.ObdelixControls.Button();
            this.panelControls = new AddinExpress.AddIns.ObdelixControls.SimplePanel();
            this.labelSent = new AddinExpress.AddIns.ObdelixControls.SimpleLabel();
            this.buttonTime = new AddinExpress.AddIns.Templates.CustomControls.CustomButton();
            this.lineControlBottom = new AddinExpress.AddIns.ObdelixControls.LineSeparator();
            this.contextMenu = new AddinExpress.AddIns.ObdelixControls.ContextMenu();
            this.contextHome = new AddinExpress.AddIns.ObdelixControls.ContextMenuItem();
            this.customToolStripSeparator1 = new AddinExpress.AddIns.ObdelixControls.ContextMenuSeparator();
            this.contextHelp = new AddinExpress.AddIns.ObdelixControls.ContextMenuItem();
            this.contextSupport = new AddinExpress.AddIns.ObdelixControls.ContextMenuItem();
            this.contextAbout = new AddinExpress.AddIns.ObdelixControls.ContextMenuItem();
            this.panelButtons.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.Color.Transparent;
            this.panelButtons.Controls.Add(this.buttonActivate);
            this.panelButtons.Controls.Add(this.buttonMenu);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.Location = new System.Drawing.Point(664, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new System.Windows.Forms.Padding(0, 3, 6, 0);
            this.panelButtons.Size = new System.Drawing.Size(70, 31);
            this.panelButtons.TabIndex = 14;
            // 
            // buttonActivate
            // 
            this.buttonActivate.AutoSize = true;
            this.buttonActivate.Badge = -1;
            this.buttonActivate.BadgeImage = null;
            this.buttonActivate.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonActivate.ButtonType = AddinExpress.AddIns.ObdelixControls.ButtonType.ImageOnly;
            this.buttonActivate.DisabledBadgeImage = null;
            this.buttonActivate.DisabledImage = null;
            this.buttonActivate.DisabledImageSprite = null;
            this.buttonActivate.DisableTableStyle = false;
            this.buttonActivate.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonActivate.Image = ((System.Drawing.Image)(resources.GetObject("buttonActivate.Image")));
            this.buttonActivate.ImageSprite = null;
            this.buttonActivate.Location = new System.Drawing.Point(16, 3);
            this.buttonActivate.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(24, 24);
            this.buttonActivate.TabIndex = 13;
            this.buttonActivate.Text = null;
            this.buttonActivate.WithArrow = false;
            this.buttonActivate.Click += new System.EventHandler(this.onButtonActivate_Click);
            // 
            // buttonMenu
            // 
            this.buttonMenu.AutoSize = true;
            this.buttonMenu.Badge = -1;
            this.buttonMenu.BadgeImage = null;
            this.buttonMenu.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonMenu.ButtonType = AddinExpress.AddIns.ObdelixControls.ButtonType.ImageOnly;
            this.buttonMenu.DisabledBadgeImage = null;
            this.buttonMenu.DisabledImage = null;
            this.buttonMenu.DisabledImageSprite = null;
            this.buttonMenu.DisableTableStyle = false;
            this.buttonMenu.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonMenu.Image = ((System.Drawing.Image)(resources.GetObject("buttonMenu.Image")));
            this.buttonMenu.ImageSprite = null;
            this.buttonMenu.Location = new System.Drawing.Point(40, 3);
            this.buttonMenu.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonMenu.Name = "buttonMenu";
            this.buttonMenu.Size = new System.Drawing.Size(24, 24);
            this.buttonMenu.TabIndex = 12;
            this.buttonMenu.Text = null;
            this.buttonMenu.WithArrow = false;
            this.buttonMenu.Click += new System.EventHandler(this.onButtonMenu_Click);
            // 
            // panelControls
            // 
            this.panelControls.BackColor = System.Drawing.Color.White;
            this.panelControls.Controls.Add(this.labelSent);
            this.panelControls.Controls.Add(this.buttonTime);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControls.Location = new System.Drawing.Point(0, 0);
            this.panelControls.Name = "panelControls";
            this.panelControls.Padding = new System.Windows.Forms.Padding(6, 3, 0, 4);
            this.panelControls.Size = new System.Drawing.Size(664, 31);
            this.panelControls.TabIndex = 15;
            // 
            // labelSent
            // 
            this.labelSent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.labelSent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSent.Location = new System.Drawing.Point(278, 6);
            this.labelSent.Margin = new System.Windows.Forms.Padding(0);
            this.labelSent.Name = "labelSent";
            this.labelSent.Size = new System.Drawing.Size(215, 19);
            this.labelSent.TabIndex = 6;
            this.labelSent.Text = "sent:";
            this.labelSent.Click += new System.EventHandler(this.onTextClick);
            this.labelSent.Paint += new System.Windows.Forms.PaintEventHandler(this.onLabelSent_Paint);
            // 
            // buttonTime
            // 
            this.buttonTime.AdditionalLeftIndent = 0;
            this.buttonTime.AutoSize = true;
            this.buttonTime.BackgroundColor = System.Drawing.Color.Transparent;
            this.buttonTime.Badge = -1;
            this.buttonTime.BordersColor = System.Drawing.Color.Transparent;
            this.buttonTime.Caption = "sender\'s time: 10:08 (you are 3 hours ahead)";
            this.buttonTime.DisabledBackColor = System.Drawing.Color.Transparent;
            this.buttonTime.DisabledBordersColor = System.Drawing.Color.Transparent;
            this.buttonTime.DisabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.buttonTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonTime.DrawDisabledImage = false;
            this.buttonTime.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.buttonTime.HighlightedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.buttonTime.HighlitedBordersColor = System.Drawing.Color.Transparent;
            this.buttonTime.Image = AddinImages.clock_20;
            this.buttonTime.ImageAlignment = AddinExpress.AddIns.Templates.CustomControls.CustomButtonImageAlignment.Left;
            this.buttonTime.ImageHeightForAutoSize = 16;
            this.buttonTime.Location = new System.Drawing.Point(6, 3);
            this.buttonTime.Name = "buttonTime";
            this.buttonTime.Pressed = false;
            this.buttonTime.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.buttonTime.ShowCaption = true;
            this.buttonTime.ShowFocusRectangle = true;
            this.buttonTime.Size = new System.Drawing.Size(272, 24);
            this.buttonTime.Style = AddinExpress.AddIns.Templates.CustomControls.CustomButtonStyle.DropDown;
            this.buttonTime.TabIndex = 4;
            this.buttonTime.Text = "sender\'s time: 10:08 (you are 3 hours ahead)";
            this.buttonTime.WithArrow = true;
            this.buttonTime.Click += new System.EventHandler(this.onButtonTime_Click);
            // 
            // lineControlBottom
            // 
            this.lineControlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lineControlBottom.Location = new System.Drawing.Point(6, 29);
            this.lineControlBottom.Name = "lineControlBottom";
            this.lineControlBottom.Size = new System.Drawing.Size(600, 1);
            this.lineControlBottom.TabIndex = 6;
            this.lineControlBottom.TabStop = false;
            this.lineControlBottom.UseDefaultStyle = true;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextHome,
            this.customToolStripSeparator1,
            this.contextHelp,
            this.contextSupport,
            this.contextAbout});
            this.contextMenu.Name = "contextAbout";
            this.contextMenu.ShowItemToolTips = false;
            this.contextMenu.Size = new System.Drawing.Size(153, 149);
            this.contextMenu.UseDefaultStyle = true;
            // 
            // contextHome
            // 
            this.contextHome.ImageSprite = null;
            this.contextHome.Name = "contextHome";
            this.contextHome.Padding = new System.Windows.Forms.Padding(0);
            this.contextHome.Size = new System.Drawing.Size(152, 30);
            this.contextHome.Text = "Ixnenex.com";
            this.contextHome.UseDefaultStyle = true;
            this.contextHome.Click += new System.EventHandler(this.onLogoClick);
            // 
            // customToolStripSeparator1
            // 
            this.customToolStripSeparator1.Name = "customToolStripSeparator1";
            this.customToolStripSeparator1.Padding = new System.Windows.Forms.Padding(0);
            this.customToolStripSeparator1.Size = new System.Drawing.Size(152, 3);
            this.customToolStripSeparator1.UseDefaultStyle = true;
            // 
            // contextHelp
            // 
            this.contextHelp.ImageSprite = null;
            this.contextHelp.Name = "contextHelp";
            this.contextHelp.Padding = new System.Windows.Forms.Padding(0);
            this.contextHelp.Size = new System.Drawing.Size(152, 30);
            this.contextHelp.Text = "Help";
            this.contextHelp.UseDefaultStyle = true;
            this.contextHelp.Click += new System.EventHandler(this.onButtonHelp_Click);
            // 
            // contextSupport
            // 
            this.contextSupport.ImageSprite = null;
            this.contextSupport.Name = "contextSupport";
            this.contextSupport.Padding = new System.Windows.Forms.Padding(0);
            this.contextSupport.Size = new System.Drawing.Size(152, 30);
            this.contextSupport.Text = "Support";
            this.contextSupport.UseDefaultStyle = true;
            this.contextSupport.Click += new System.EventHandler(this.onButtonSupport_Click);
            // 
            // contextAbout
            // 
            this.contextAbout.ImageSprite = null;
            this.contextAbout.Name = "contextAbout";
            this.contextAbout.Padding = new System.Windows.Forms.Padding(0);
            this.contextAbout.Size = new System.Drawing.Size(152, 30);
            this.contextAbout.Text = "About";
            this.contextAbout.UseDefaultStyle = true;
            this.contextAbout.Click += new System.EventHandler(this.onButtonAbout_Click);
            // 
            // fTimeZoneInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(734, 31);
            this.Controls.Add(this.lineControlBottom);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelButtons);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "fTimeZoneInfo";
            this.Text = "Sender Time Zone";
            this.OBDELIXBeforeFormShow += new AddinExpress.OL.OBDELIXOlForm.BeforeFormShow_EventHandler(this.on_OBDELIXBeforeFormShow);
            this.OBDELIXAfterFormShow += new AddinExpress.OL.OBDELIXOlForm.AfterFormShow_EventHandler(this.on_OBDELIXAfterFormShow);
            this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        }
}
