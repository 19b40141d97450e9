using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Common.Windows;
using AddinExpress.AddIns.Templates.CustomControls;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace AddinExpress.AddIns.Templates;

public class TaskPaneTemplate : XtraUserControl
{
    public delegate void ClickEventHandler(object sender, EventArgs e);

    private IContainer components;
    private Panel panelBottom;
    public PanelControl innerPanel;
    private Panel logoPanel;
    private LineControl lineBorder;
    private LineControl lineTop;
    public PanelControl headerPanel;
    public LineControl lineMiddle;
    public ObdelixThreadInfoProperties ThreadInfoProperties;
    internal pnlCommandBar bar1;
    internal BarItemVisibility showHelpButton;
    internal BarItemVisibility showActivateButton;
    internal BarItemVisibility showOptionsButton;

    // Usercontrol overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.innerPanel = new PanelControl();
        this.panelBottom = new Panel();
        this.lineBorder = new LineControl();
        this.logoPanel = new Panel();
        this.lineTop = new LineControl();
        this.headerPanel = new PanelControl();
        this.lineMiddle = new LineControl();
        ((ISupportInitialize)(this.innerPanel)).BeginInit();
        this.panelBottom.SuspendLayout();
        ((ISupportInitialize)(this.headerPanel)).BeginInit();
        this.headerPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // innerPanel
        // 
        this.innerPanel.Appearance.BackColor = Color.White;
        this.innerPanel.Appearance.Options.UseBackColor = true;
        this.innerPanel.BorderStyle = BorderStyles.NoBorder;
        this.innerPanel.Dock = DockStyle.Fill;
        this.innerPanel.Location = new Point(0, 71);
        this.innerPanel.LookAndFeel.SkinName = "Blue_buttons";
        this.innerPanel.LookAndFeel.UseWindowsXPTheme = true;
        this.innerPanel.Margin = new Padding(0);
        this.innerPanel.Name = "innerPanel";
        this.innerPanel.Size = new Size(303, 521);
        this.innerPanel.TabIndex = 11;
        // 
        // panelBottom
        // 
        this.panelBottom.BackColor = Color.White;
        this.panelBottom.BackgroundImageLayout = ImageLayout.None;
        this.panelBottom.Controls.Add(this.lineBorder);
        this.panelBottom.Controls.Add(this.logoPanel);
        this.panelBottom.Cursor = Cursors.Default;
        this.panelBottom.Dock = DockStyle.Bottom;
        this.panelBottom.Location = new Point(0, 592);
        this.panelBottom.Name = "panelBottom";
        this.panelBottom.Padding = new Padding(3);
        this.panelBottom.Size = new Size(303, 44);
        this.panelBottom.TabIndex = 6;
        // 
        // lineBorder
        // 
        this.lineBorder.LineColor = Color.FromArgb(221, 221, 221);
        this.lineBorder.LineColor2 = Color.FromArgb(221, 221, 221);
        this.lineBorder.Location = new Point(0, 1);
        this.lineBorder.Name = "lineBorder";
        this.lineBorder.Size = new Size(303, 1);
        this.lineBorder.TabIndex = 2;
        this.lineBorder.TabStop = false;
        // 
        // logoPanel
        // 
        this.logoPanel.BackColor = Color.Transparent;
        this.logoPanel.BackgroundImage = Images.logo_96;
        this.logoPanel.BackgroundImageLayout = ImageLayout.Center;
        this.logoPanel.Cursor = Cursors.Hand;
        this.logoPanel.Location = new Point(203, 12);
        this.logoPanel.Name = "logoPanel";
        this.logoPanel.Size = new Size(98, 24);
        this.logoPanel.TabIndex = 1;
        this.logoPanel.Click += new EventHandler(this.onLogoClicked);
        // 
        // lineTop
        // 
        this.lineTop.LineColor = Color.FromArgb(221, 221, 221);
        this.lineTop.LineColor2 = Color.FromArgb(221, 221, 221);
        this.lineTop.Location = new Point(0, 2);
        this.lineTop.Margin = new Padding(0);
        this.lineTop.Name = "lineTop";
        this.lineTop.Size = new Size(303, 1);
        this.lineTop.TabIndex = 12;
        this.lineTop.TabStop = false;
        // 
        // headerPanel
        // 
        this.headerPanel.Appearance.BackColor = Color.White;
        this.headerPanel.Appearance.Options.UseBackColor = true;
        this.headerPanel.BorderStyle = BorderStyles.NoBorder;
        this.headerPanel.Controls.Add(this.lineMiddle);
        this.headerPanel.Controls.Add(this.lineTop);
        this.headerPanel.Dock = DockStyle.Top;
        this.headerPanel.Location = new Point(0, 0);
        this.headerPanel.LookAndFeel.SkinName = "Blue_buttons";
        this.headerPanel.LookAndFeel.UseWindowsXPTheme = true;
        this.headerPanel.Margin = new Padding(0);
        this.headerPanel.Name = "headerPanel";
        this.headerPanel.Size = new Size(303, 71);
        this.headerPanel.TabIndex = 13;
        this.headerPanel.SizeChanged += new EventHandler(this.onHeaderPanelSizeChanged);
        // 
        // lineMiddle
        // 
        this.lineMiddle.LineColor = Color.FromArgb(221, 221, 221);
        this.lineMiddle.LineColor2 = Color.FromArgb(221, 221, 221);
        this.lineMiddle.Location = new Point(0, 70);
        this.lineMiddle.Margin = new Padding(0);
        this.lineMiddle.Name = "lineMiddle";
        this.lineMiddle.Size = new Size(303, 1);
        this.lineMiddle.TabIndex = 13;
        this.lineMiddle.TabStop = false;
        // 
        // TaskPaneTemplate
        // 
        this.Appearance.BackColor = Color.White;
        this.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
        this.Appearance.Options.UseBackColor = true;
        this.Appearance.Options.UseFont = true;
        this.AutoScaleMode = AutoScaleMode.None;
        this.AutoScroll = true;
        this.AutoScrollMinSize = new Size(0, 580);
        this.BackgroundImageLayout = ImageLayout.None;
        this.Controls.Add(this.innerPanel);
        this.Controls.Add(this.headerPanel);
        this.Controls.Add(this.panelBottom);
        this.LookAndFeel.SkinName = "Blue_buttons";
        this.MinimumSize = new Size(125, 125);
        this.Name = "TaskPaneTemplate";
        this.Size = new Size(303, 636);
        this.Load += new EventHandler(this.TaskPaneTemplate_Load);
        this.SizeChanged += new EventHandler(this.onSizeChanged);
        ((ISupportInitialize)(this.innerPanel)).EndInit();
        this.panelBottom.ResumeLayout(false);
        ((ISupportInitialize)(this.headerPanel)).EndInit();
        this.headerPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public PanelControl InnerPanel
    {
        get => innerPanel;
        set => innerPanel = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public PanelControl HeaderPanel
    {
        get => headerPanel;
        set => headerPanel = value;
    }


    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Color LinesColor
    {
        get => linesColor;
        set
        {
            linesColor = value;
            lineTop.LineColor = lineTop.LineColor2 = lineMiddle.LineColor = lineMiddle.LineColor2 = lineBorder.LineColor = lineBorder.LineColor2 = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public bool ShowLogoSeparationLine
    {
        get => showLogoSeparationLine;
        set => lineBorder.Visible = showLogoSeparationLine = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public BarManager AddinBarManager
    {
        set
        {
            if (bar1 == null)
                GetCommandBar(false);
            bar1.addinBarManager = value;
        }
        get
        {
            if (bar1 != null)
                return bar1.addinBarManager;
            GetCommandBar(false);
            return bar1.addinBarManager;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int HeaderPanelHeight
    {
        get => HeaderPanel.Height;
        set
        {
            HeaderPanel.Height = value;
            onHeaderPanelSizeChanged(this, new EventArgs());
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public BarItemVisibility ShowOptionsButton
    {
        get
        {
            if (bar1 != null)
                return bar1.btnOptions.Visibility;
            return showOptionsButton;
        }
        set
        {
            showOptionsButton = value;
            if (bar1 != null)
                bar1.btnOptions.Visibility = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public BarItemVisibility ShowHelpButton
    {
        get
        {
            if (bar1 != null)
                return bar1.btnHelp.Visibility;
            return showHelpButton;
        }
        set
        {
            showHelpButton = value;
            if (bar1 != null)
                bar1.btnHelp.Visibility = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public BarItemVisibility ShowActivateButton
    {
        get
        {
            if (bar1 != null)
                return bar1.btnReg.Visibility;
            return showActivateButton;
        }
        set
        {
            showActivateButton = value;
            if (bar1 != null)
                bar1.btnReg.Visibility = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool ShowLogoPanel
    {
        get => logoPanel.Visible;
        set => logoPanel.Visible = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool ShowHeaderPanel
    {
        get => HeaderPanel.Visible;
        set => HeaderPanel.Visible = value;
    }

    public event ClickEventHandler ObdelixAboutClick;
    public event ClickEventHandler ObdelixHelpClick;
    public event ClickEventHandler ObdelixSupportClick;
    public event ClickEventHandler ObdelixOptionsClick;
    public event ClickEventHandler ObdelixLogoClick;

    public event ClickEventHandler ObdelixActivateClick;

    private Color linesColor = Color.FromArgb(221, 221, 221);
    public bool showLogoSeparationLine = true;
    private IntPtr thisHandle = IntPtr.Zero;

    private enum AsyncCommand
    {
        acInitCommandBar = 102
    }

    private const int WM_USERCOMMAND = 1031;
    private int defaultControlPadding = 6;
    public TaskPaneTemplate()
    {
        SkinManager.Default.RegisterAssembly(typeof(ABSkin2015).Assembly);
        InitializeComponent();
        
        this.AutoScrollMinSize = new Size(this.AutoScrollMinSize.Width, DPIUtils.GetSizeFromDpiInt(this.AutoScrollMinSize.Height) );
        this.logoPanel.BackgroundImage = DPIImages.Logo;
        this.defaultControlPadding = DPIUtils.GetSizeFromDpiInt(this.defaultControlPadding);
    }
    protected override void WndProc(ref Message msg)
    {
        int wm = msg.Msg;
        if (wm == WM_USERCOMMAND && msg.WParam == (IntPtr) (int) AsyncCommand.acInitCommandBar)
            GetCommandBar(true);
        base.WndProc(ref msg);
    }

    internal pnlCommandBar GetCommandBar(bool show)
    {
        if (bar1 == null)
        {
            bar1 = new pnlCommandBar(this);
            bar1.btnAbout.ItemClick += onAboutClicked;
            bar1.btnHelp.ItemClick += onHelpClicked;
            bar1.btnSupport.ItemClick += onSupportClicked;
            bar1.btnOptions.ItemClick += onOptionsClicked;
            bar1.btnReg.ItemClick += onActivateClicked;
        }

        if (show)
        {
            panelBottom.Controls.Add(bar1);
            bar1.Location = new Point(DPIUtils.GetSizeFromDpiInt(0), Convert.ToInt32((panelBottom.Height - bar1.Height) / 2) +
                                         DPIUtils.GetSizeFromDpiInt(3));
        }

        if (ThreadInfoProperties != null)
        {
            using (var pThreadInfo = new ObdelixThreadInfo(ThreadInfoProperties))
            {
                UpdateState(pThreadInfo);
            }
        }

        return bar1;
    }

    internal void UpdateState(ObdelixThreadInfo info)
    {
        if (info.RegisteredVersion && info.ActivatedVersion)
            ShowActivateButton = BarItemVisibility.Never;
        else
            ShowActivateButton = BarItemVisibility.Always;
        bar1.UpdateState();
    }

    #region Events

    private void TaskPaneTemplate_Load(object sender, EventArgs e)
    {
        thisHandle = Handle;
        new Thread(() =>
        {
            Thread.Sleep(500);
            WinAPI.PostMessage(thisHandle, WM_USERCOMMAND, (IntPtr)(int) AsyncCommand.acInitCommandBar, IntPtr.Zero);
        }).Start();
    }

    private void onAboutClicked(object sender, ItemClickEventArgs e)
    {
        if (ObdelixAboutClick != null)
        {
            ObdelixAboutClick(sender, e);
        }
        else
        {
            using (ObdelixThreadInfo pThreadInfo = new ObdelixThreadInfo(ThreadInfoProperties))
            {
                if (pThreadInfo.ShowAboutForm(false) != DialogResult.Abort)
                {
                    UpdateState(pThreadInfo);
                }
            }
        }
    }

    private void onHelpClicked(object sender, ItemClickEventArgs e)
    {
        if (ObdelixHelpClick != null)
        {
            ObdelixHelpClick(sender, e);
        }
        else
        {
            obdelixHtmlHelp.ShowHelp(ThreadInfoProperties.HelpFilename);
        }
    }

    private void onSupportClicked(object sender, ItemClickEventArgs e)
    {
        if (ObdelixSupportClick != null)
        {
            ObdelixSupportClick(sender, e);
        }
        else
        {
            using (ObdelixThreadInfo pThreadInfo = new ObdelixThreadInfo(ThreadInfoProperties))
            {
                System.Diagnostics.Process.Start(pThreadInfo.GenerateSupportMail());
            }
        }
    }

    private void onOptionsClicked(object sender, ItemClickEventArgs e)
    {
        if (ObdelixOptionsClick != null)
        {
            ObdelixOptionsClick(sender, e);
        }
    }

    private void onActivateClicked(object sender, ItemClickEventArgs e)
    {
        if (ObdelixActivateClick != null)
        {
            ObdelixActivateClick(sender, e);
        }
        else
        {
            using (ObdelixThreadInfo pThreadInfo = new ObdelixThreadInfo(ThreadInfoProperties))
            {
                pThreadInfo.Method2(
                    string.IsNullOrEmpty(ThreadInfoProperties.ProductCollectionName)
                        ? ThreadInfoProperties.ProductName
                        : ThreadInfoProperties.ProductCollectionName,
                    ThreadInfoProperties.HelpFilename, "Excel");
                UpdateState(pThreadInfo);
            }
        }
    }

    private void onLogoClicked(object sender, EventArgs e)
    {
        if (ObdelixLogoClick != null)
        {
            ObdelixLogoClick(sender, e);
        }
        else
        {
            System.Diagnostics.Process.Start(ThreadInfoProperties.ProductHomePage);
        }
    }

    private void onHeaderPanelSizeChanged(object sender, EventArgs e)
    {
        lineTop.Width = HeaderPanel.Width - lineTop.Left;
        lineMiddle.Width = HeaderPanel.Width - lineMiddle.Left;
        lineBorder.Width = HeaderPanel.Width - lineBorder.Left;
        lineTop.Location = new Point(0, 2);
        lineMiddle.Location = new Point(0, HeaderPanel.Height - 1);
        lineBorder.Location = new Point(0, 1);
    }

    private void onSizeChanged(object sender, EventArgs e)
    {
        lineBorder.Width = Width;
        logoPanel.Location = new Point(DisplayRectangle.Width - logoPanel.Width,
            Convert.ToInt32((panelBottom.Height - logoPanel.Height) / 2) +
             4);
    }
    #endregion

}
