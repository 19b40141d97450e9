using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.AddIns.Styles;

namespace AddinExpress.AddIns.ObdelixControls
{
    /// <summary>
    /// Drop-down popup with a bold title over a list of Items. A click on an entry, or Enter,
    /// takes it: the popup closes and, when the entry differs from SelectedItem, it becomes the
    /// SelectedItem and OnSelectedItemChanged is raised. Opening and closing raise
    /// OnPopupStateChanged. DPI (the owner's, set before ShowPopup) sizes the popup and its fonts.
    /// The popup window is built on each ShowPopup; the previous one is disposed then.
    /// </summary>
    public class CustomPopupWithTitle
    {
        private const int maxVisibleItems = 15;
        private static readonly Font titleFont = new Font("Segoe UI", 9f, FontStyle.Bold);
        private static readonly Font itemFont = new Font("Segoe UI", 9f);
        private ToolStripDropDown dropDown;
        private ListBox listItems;

        public event EventHandler OnPopupStateChanged;
        public event EventHandler OnSelectedItemChanged;

        public int DPI { get; set; } = 96;
        public float DPIFactor { get; set; } = 1f;
        public string Title { get; set; }
        public List<object> Items { get; set; }
        public object SelectedItem { get; set; }

        public bool PopupOpened
        {
            get { return this.dropDown != null && this.dropDown.Visible; }
        }

        /// <summary>
        /// Opens the popup with its top left corner at the screen point, the SelectedItem marked.
        /// </summary>
        public void ShowPopup(Point location)
        {
            int padding = 6.GetDPISize(DPI);
            Label labelTitle = new Label();
            labelTitle.AutoEllipsis = true;
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Font = CachedFonts.GetFont(titleFont, DPI);
            labelTitle.ForeColor = Color.FromArgb(68, 68, 68);
            labelTitle.Height = 28.GetDPISize(DPI);
            labelTitle.Padding = new Padding(padding, 0, padding, 0);
            labelTitle.Text = Title;
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            ListBox list = new ListBox();
            list.BorderStyle = BorderStyle.None;
            list.Dock = DockStyle.Fill;
            list.Font = CachedFonts.GetFont(itemFont, DPI);
            list.IntegralHeight = false;
            if (Items != null)
            {
                list.Items.AddRange(Items.ToArray());
            }
            list.SelectedItem = SelectedItem;
            list.MouseClick += (sender, e) => choose();
            list.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) choose(); };
            Panel panel = new Panel();
            panel.BackColor = Color.White;
            panel.Controls.Add(list);
            panel.Controls.Add(labelTitle);

            int width = TextRenderer.MeasureText(Title ?? String.Empty, labelTitle.Font).Width + padding * 2;
            foreach (object item in list.Items)
            {
                width = Math.Max(width, TextRenderer.MeasureText(item.ToString(), list.Font).Width + SystemInformation.VerticalScrollBarWidth + padding);
            }
            int rows = Math.Max(1, Math.Min(list.Items.Count, maxVisibleItems));
            ToolStripControlHost host = new ToolStripControlHost(panel);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.Size = new Size(Math.Min(width, 600.GetDPISize(DPI)), labelTitle.Height + rows * list.ItemHeight);

            ToolStripDropDown popup = new ToolStripDropDown();
            popup.Padding = new Padding(1);
            popup.Items.Add(host);
            popup.Opened += (sender, e) => { list.Focus(); raise(OnPopupStateChanged); };
            popup.Closed += (sender, e) => raise(OnPopupStateChanged);
            // The closed popup is disposed only now: disposing it in its own Closed event leaves
            // the message loop holding a disposed window.
            if (this.dropDown != null)
            {
                this.dropDown.Dispose();
            }
            this.dropDown = popup;
            this.listItems = list;
            popup.Show(location);
        }

        private void choose()
        {
            object item = this.listItems.SelectedItem;
            this.dropDown.Close();
            if (item != null && !item.Equals(SelectedItem))
            {
                SelectedItem = item;
                raise(OnSelectedItemChanged);
            }
        }

        private void raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
