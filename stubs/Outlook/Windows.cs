// Part of the Outlook stand-in: the explorer and inspector windows and the rendering of the add-in's ribbon and command bars.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace OutlookStandIn
{
    // The add-in's ribbon tabs for one kind of window: groups of buttons, toggles drawn pressed or not.
    public class RibbonStrip : FlowLayoutPanel
    {
        private readonly Host host;
        private readonly OBDELIXRibbons ribbon;
        private readonly Dictionary<OBDELIXRibbonButton, CheckBox> buttons = new Dictionary<OBDELIXRibbonButton, CheckBox>();
        private readonly ToolTip tips = new ToolTip();
        private string shape;

        public RibbonStrip(Host host, OBDELIXRibbons ribbon)
        {
            this.host = host;
            this.ribbon = ribbon;
            Dock = DockStyle.Top;
            Height = 86;
            BackColor = Color.FromArgb(243, 243, 243);
            WrapContents = false;
            Visible = false;
        }

        public IEnumerable<CheckBox> Buttons { get { return buttons.Values; } }

        public void RefreshState()
        {
            IList<OBDELIXRibbonTab> tabs = OBDELIXOutlookHost.RibbonTabs(ribbon);
            string now = string.Join("|", tabs.Where(t => t.Visible).Select(t => t.Caption + ":" + string.Join(",", t.Controls.Where(g => g.Visible && (g.Ribbons & ribbon) != 0)
                .Select(g => g.Caption + "/" + string.Join("/", g.Controls.Where(b => b.Visible).Select(b => b.Id + b.Caption))))));
            if (now != shape)
                Build(tabs, now);
            Visible = host.MajorVersion >= 14 && Controls.Count > 0;
            foreach (KeyValuePair<OBDELIXRibbonButton, CheckBox> p in buttons)
            {
                p.Value.Checked = p.Key.ToggleButton && p.Key.Pressed;
                p.Value.BackColor = p.Value.Checked ? Color.FromArgb(197, 197, 197) : Color.FromArgb(243, 243, 243);
            }
        }

        private void Build(IList<OBDELIXRibbonTab> tabs, string now)
        {
            shape = now;
            Controls.Clear();
            buttons.Clear();
            // All visible tabs are laid out side by side in a single row, unlike Outlook, which
            // shows one tab's groups at a time and switches between tabs.
            foreach (OBDELIXRibbonTab tab in tabs.Where(t => t.Visible))
            {
                Controls.Add(new Label { Text = (tab.Caption ?? tab.Id).ToUpperInvariant(), AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(6, 30, 6, 0) });
                foreach (OBDELIXRibbonGroup group in tab.Controls.Where(g => g.Visible && (g.Ribbons & ribbon) != 0))
                {
                    Panel box = new Panel { BorderStyle = BorderStyle.FixedSingle, Height = 78, Width = 20, Margin = new Padding(2) };
                    box.Controls.Add(new Label { Text = group.Caption, Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleCenter, Height = 16, ForeColor = Color.DimGray });
                    int x = 4;
                    foreach (OBDELIXRibbonButton b in group.Controls.Where(b => b.Visible))
                    {
                        OBDELIXRibbonButton button = b;
                        CheckBox c = new CheckBox
                        {
                            Appearance = Appearance.Button, AutoCheck = false, Text = b.Caption, Image = b.Glyph, FlatStyle = FlatStyle.Flat,
                            TextImageRelation = TextImageRelation.ImageAboveText, Location = new Point(x, 2), Size = new Size(Math.Max(72, TextRenderer.MeasureText(b.Caption ?? "", Font).Width + 16), 56)
                        };
                        c.FlatAppearance.BorderSize = 0;
                        c.Click += delegate { button.DoClick(); host.RefreshCommands(); };
                        tips.SetToolTip(c, b.ScreenTip);
                        box.Controls.Add(c);
                        buttons[b] = c;
                        x += c.Width + 2;
                    }
                    box.Width = Math.Max(x + 4, TextRenderer.MeasureText(group.Caption ?? "", Font).Width + 16);
                    Controls.Add(box);
                }
            }
        }
    }

    public class ExplorerWindow : Form
    {
        private readonly Host host;
        public readonly Panel PaneRegion = new Panel { Dock = DockStyle.Top, Height = 40, BorderStyle = BorderStyle.FixedSingle };
        public readonly ListBox FolderList = new ListBox { Dock = DockStyle.Left, Width = 130, IntegralHeight = false };
        public readonly ListView MessageList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        public readonly TextBox ReadingPane = new TextBox { Dock = DockStyle.Bottom, Height = 150, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        public readonly Panel InlinePanel = new Panel { Dock = DockStyle.Bottom, Height = 150, Visible = false };
        public readonly TextBox InlineBody = new TextBox { Dock = DockStyle.Fill, Multiline = true };
        public readonly Label InlineSubject = new Label { Dock = DockStyle.Top, Height = 20 };
        public readonly RibbonStrip Ribbon;
        private readonly MenuStrip menu = new MenuStrip();
        private readonly ToolStrip toolbar = new ToolStrip();
        private readonly ToolStrip addinToolbar = new ToolStrip();
        private readonly Dictionary<OBDELIXCommandBarButton, ToolStripItem> commandItems = new Dictionary<OBDELIXCommandBarButton, ToolStripItem>();
        private readonly int fixedMenuItems;
        private string commandShape;
        private bool showing, selectionPending;

        public ExplorerWindow(Host host)
        {
            this.host = host;
            Text = host.Explorer.Caption;
            Size = new Size(1100, 640);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(10, 10);
            MessageList.Columns.Add("From", 170);
            MessageList.Columns.Add("Subject", 260);
            MessageList.Columns.Add("Sent", 150);

            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("E&xit", null, delegate { Close(); });
            ToolStripMenuItem view = new ToolStripMenuItem("&View");
            ToolStripMenuItem theme = new ToolStripMenuItem("Office &Theme");
            foreach (OfficeColorScheme s in Enum.GetValues(typeof(OfficeColorScheme)))
            {
                OfficeColorScheme scheme = s;
                theme.DropDownItems.Add(s.ToString(), null, delegate { host.SetColorScheme(scheme); });
            }
            view.DropDownItems.Add(theme);
            menu.Items.AddRange(new ToolStripItem[] { file, view });
            fixedMenuItems = menu.Items.Count;
            toolbar.Items.Add("Open", null, delegate { foreach (Mail m in host.Explorer.selected.ToArray()) host.OpenInspector(m); });
            toolbar.Items.Add("Reply", null, delegate { if (First != null) host.Reply(First, false); });
            toolbar.Items.Add("Reply All", null, delegate { if (First != null) host.Reply(First, true); });
            // Offered at every version, although inline responses in the reading pane exist in
            // Outlook only from 2013 on.
            toolbar.Items.Add("Reply inline", null, delegate { if (First != null && host.Explorer.ActiveInlineResponse == null) host.ReplyInline(First); });

            Panel inlineButtons = new Panel { Dock = DockStyle.Top, Height = 28 };
            inlineButtons.Controls.Add(new Button { Text = "Discard", Location = new Point(84, 2), Width = 76 });
            inlineButtons.Controls.Add(new Button { Text = "Send", Location = new Point(4, 2), Width = 76 });
            inlineButtons.Controls[0].Click += delegate { host.CloseInline(false); };
            inlineButtons.Controls[1].Click += delegate { host.CloseInline(true); };
            InlinePanel.Controls.Add(InlineBody);
            InlinePanel.Controls.Add(InlineSubject);
            InlinePanel.Controls.Add(inlineButtons);

            Ribbon = new RibbonStrip(host, OBDELIXRibbons.msrOutlookExplorer);
            addinToolbar.Visible = false;
            Controls.Add(MessageList);
            Controls.Add(ReadingPane);
            Controls.Add(InlinePanel);
            Controls.Add(new Splitter { Dock = DockStyle.Top });
            Controls.Add(PaneRegion);
            Controls.Add(FolderList);
            Controls.Add(Ribbon);
            Controls.Add(addinToolbar);
            Controls.Add(toolbar);
            Controls.Add(menu);
            MainMenuStrip = menu;

            FolderList.Items.AddRange(host.Folders.ToArray());
            FolderList.SelectedItem = host.Explorer.CurrentFolder;
            FolderList.SelectedIndexChanged += delegate
            {
                if (!showing && FolderList.SelectedItem != null && FolderList.SelectedItem != host.Explorer.CurrentFolder)
                    host.SelectFolder((MailFolder)FolderList.SelectedItem);
            };
            MessageList.SelectedIndexChanged += delegate
            {
                // One selection change per user action: several index changes are gathered until idle.
                if (showing || selectionPending)
                    return;
                selectionPending = true;
                BeginInvoke((Action)delegate
                {
                    selectionPending = false;
                    List<Mail> now = MessageList.SelectedItems.Cast<ListViewItem>().Select(i => (Mail)i.Tag).ToList();
                    if (!now.SequenceEqual(host.Explorer.selected))
                        host.Select(now.ToArray());
                });
            };
            MessageList.DoubleClick += delegate { if (First != null) host.OpenInspector(First); };
            Activated += delegate { host.Activate(host.Explorer); };
            FormClosing += delegate { IsClosing = true; host.Quit(); };
            ShowFolder();
        }

        public bool IsClosing { get; private set; }
        private Mail First { get { return host.Explorer.selected.FirstOrDefault(); } }

        public void ShowFolder()
        {
            showing = true;
            Text = host.Explorer.Caption;
            FolderList.SelectedItem = host.Explorer.CurrentFolder;
            MessageList.Items.Clear();
            foreach (Mail m in host.Explorer.CurrentFolder.Mails.OrderByDescending(m => m.SentOn))
                MessageList.Items.Add(new ListViewItem(new[] { m.SenderName, m.Subject, m.Sent ? m.SentOn.ToString("g") : "None" }) { Tag = m });
            showing = false;
            ShowSelection();
        }

        public void ShowSelection()
        {
            showing = true;
            foreach (ListViewItem i in MessageList.Items)
                i.Selected = host.Explorer.selected.Contains((Mail)i.Tag);
            Mail m = First;
            ReadingPane.Text = m == null ? "" : "From: " + m.SenderName + " <" + m.SenderEmailAddress + ">\r\nTo: " + m.To + "\r\nSubject: " + m.Subject + "\r\n\r\n" + m.Body;
            showing = false;
        }

        public void ShowInline(Mail response)
        {
            InlinePanel.Visible = response != null;
            ReadingPane.Visible = response == null;
            InlineSubject.Text = response == null ? "" : "To: " + response.To + "    " + response.Subject;
            InlineBody.Text = response == null ? "" : response.Body;
        }

        // Ribbon (2010 and later) or the add-in's menu popups and toolbar buttons (Outlook 2007).
        public void RefreshCommands()
        {
            if (host.MajorVersion >= 14)
            {
                Ribbon.RefreshState();
                return;
            }
            IList<OBDELIXCommandBar> bars = OBDELIXOutlookHost.CommandBars();
            string now = string.Join("|", bars.Select(b => b.CommandBarName + ":" + Shape(b.Controls)));
            if (now != commandShape)
            {
                commandShape = now;
                commandItems.Clear();
                while (menu.Items.Count > fixedMenuItems)
                    menu.Items.RemoveAt(fixedMenuItems);
                addinToolbar.Items.Clear();
                // Only the add-in's own command bars are drawn: the main-menu bar's controls join
                // File and View, and every other bar goes into one shared add-in toolbar, so
                // Outlook's built-in menus and toolbars are absent.
                foreach (OBDELIXCommandBar bar in bars)
                    foreach (OBDELIXCommandBarControl c in bar.Controls.Where(c => c.Visible))
                        if (bar is OBDELIXOlExplorerMainMenu)
                            menu.Items.Add(MenuItem(c));
                        else
                            addinToolbar.Items.Add(ToolbarItem(c));
                addinToolbar.Visible = addinToolbar.Items.Count > 0;
            }
            foreach (KeyValuePair<OBDELIXCommandBarButton, ToolStripItem> p in commandItems)
                if (p.Value is ToolStripMenuItem)
                    ((ToolStripMenuItem)p.Value).Checked = p.Key.State == OBDELIXMsoButtonState.msoButtonDown;
                else
                    ((ToolStripButton)p.Value).Checked = p.Key.State == OBDELIXMsoButtonState.msoButtonDown;
        }

        private static string Shape(IEnumerable<OBDELIXCommandBarControl> controls)
        {
            return string.Join(",", controls.Where(c => c.Visible).Select(c => c.Caption + (c is OBDELIXCommandBarPopup ? "(" + Shape(((OBDELIXCommandBarPopup)c).Controls) + ")" : "")));
        }

        private ToolStripMenuItem MenuItem(OBDELIXCommandBarControl c)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(c.Caption);
            OBDELIXCommandBarPopup popup = c as OBDELIXCommandBarPopup;
            if (popup != null)
                foreach (OBDELIXCommandBarControl child in popup.Controls.Where(x => x.Visible))
                {
                    if (child.BeginGroup && item.DropDownItems.Count > 0)
                        item.DropDownItems.Add(new ToolStripSeparator());
                    item.DropDownItems.Add(MenuItem(child));
                }
            else
                Hook((OBDELIXCommandBarButton)c, item);
            return item;
        }

        private ToolStripItem ToolbarItem(OBDELIXCommandBarControl c)
        {
            if (c is OBDELIXCommandBarPopup)
                return MenuItem(c);
            OBDELIXCommandBarButton b = (OBDELIXCommandBarButton)c;
            ToolStripButton item = new ToolStripButton(b.Caption)
            {
                DisplayStyle = b.Style == OBDELIXMsoButtonStyle.obdelixMsoButtonIcon && ImageOf(b) != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText,
                ToolTipText = b.Caption
            };
            Hook(b, item);
            return item;
        }

        private void Hook(OBDELIXCommandBarButton b, ToolStripItem item)
        {
            item.Image = ImageOf(b);
            item.Click += delegate { b.DoClick(); host.RefreshCommands(); };
            commandItems[b] = item;
        }

        private static Image ImageOf(OBDELIXCommandBarButton b)
        {
            return b.ImageList != null && b.Image >= 0 && b.Image < b.ImageList.Images.Count ? b.ImageList.Images[b.Image] : null;
        }
    }

    public class InspectorWindow : Form
    {
        private readonly Host host;
        public readonly OutlookInspector Inspector;
        public readonly Panel PaneRegion = new Panel { Dock = DockStyle.Top, Height = 64, BorderStyle = BorderStyle.FixedSingle };
        public readonly TextBox Body = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        public readonly RibbonStrip Ribbon;

        public InspectorWindow(Host host, OutlookInspector inspector)
        {
            this.host = host;
            Inspector = inspector;
            Mail m = (Mail)inspector.CurrentItem;
            Text = inspector.Caption;
            Size = new Size(760, 560);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(120 + 20 * host.Inspectors.Count, 90 + 20 * host.Inspectors.Count);
            ToolStrip toolbar = new ToolStrip();
            // Read windows offer only Reply and Reply All and compose windows only Send, far fewer
            // commands than Outlook's item windows.
            if (inspector.Composing)
                toolbar.Items.Add("Send", null, delegate { m.Body = Body.Text; host.Send(m); });
            else
            {
                toolbar.Items.Add("Reply", null, delegate { host.Reply(m, false); });
                toolbar.Items.Add("Reply All", null, delegate { host.Reply(m, true); });
            }
            toolbar.Items.Add("Close", null, delegate { Close(); });
            Label header = new Label
            {
                Dock = DockStyle.Top, Height = 72, Padding = new Padding(6),
                Text = "From: " + m.SenderName + " <" + m.SenderEmailAddress + ">\r\nTo: " + m.To + "\r\nSubject: " + m.Subject
                    + "\r\nSent: " + (m.Sent ? m.SentOn.ToString("f") : "(not sent)")
            };
            Body.Text = m.Body;
            Body.ReadOnly = !inspector.Composing;
            Ribbon = new RibbonStrip(host, inspector.Composing ? OBDELIXRibbons.msrOutlookMailCompose : OBDELIXRibbons.msrOutlookMailRead);
            Controls.Add(Body);
            Controls.Add(PaneRegion);
            Controls.Add(header);
            Controls.Add(Ribbon);
            Controls.Add(toolbar);
            Activated += delegate { host.Activate(inspector); };
            Shown += delegate { Body.Select(0, 0); };
            FormClosing += delegate { IsClosing = true; host.CloseInspector(inspector); };
        }

        public bool IsClosing { get; private set; }

        public void RefreshCommands()
        {
            // Below major version 14 nothing is refreshed and the ribbon stays hidden, so an item
            // window here shows no add-in commands at all, whereas Outlook 2007 item windows
            // already carry the ribbon.
            if (host.MajorVersion >= 14)
                Ribbon.RefreshState();
        }
    }
}
