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
    /// </summary>
    public class CustomPopupWithTitle
    {
        private const int maxVisibleItems = 15;
        private static readonly Font titleFont = new Font("Segoe UI", 9f, FontStyle.Bold);
        private static readonly Font itemFont = new Font("Segoe UI", 9f);
        private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
        private readonly ToolStripControlHost host;
        private readonly Panel panel = new Panel();
        private readonly Label labelTitle = new Label();
        private readonly ListBox listItems = new ListBox();

        public event EventHandler OnPopupStateChanged;
        public event EventHandler OnSelectedItemChanged;

        public CustomPopupWithTitle()
        {
            this.labelTitle.AutoEllipsis = true;
            this.labelTitle.Dock = DockStyle.Top;
            this.labelTitle.ForeColor = Color.FromArgb(68, 68, 68);
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.listItems.BorderStyle = BorderStyle.None;
            this.listItems.Dock = DockStyle.Fill;
            this.listItems.IntegralHeight = false;
            this.listItems.MouseClick += (sender, e) => choose();
            this.listItems.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) choose(); };
            this.panel.BackColor = Color.White;
            this.panel.Controls.Add(this.listItems);
            this.panel.Controls.Add(this.labelTitle);
            this.host = new ToolStripControlHost(this.panel);
            this.host.AutoSize = false;
            this.host.Margin = Padding.Empty;
            this.host.Padding = Padding.Empty;
            this.dropDown.Padding = new Padding(1);
            this.dropDown.Items.Add(this.host);
            this.dropDown.Opened += (sender, e) => { this.listItems.Focus(); raise(OnPopupStateChanged); };
            this.dropDown.Closed += (sender, e) => raise(OnPopupStateChanged);
        }

        public int DPI { get; set; } = 96;
        public float DPIFactor { get; set; } = 1f;
        public string Title { get; set; }
        public List<object> Items { get; set; }
        public object SelectedItem { get; set; }

        public bool PopupOpened
        {
            get { return this.dropDown.Visible; }
        }

        /// <summary>
        /// Opens the popup with its top left corner at the screen point, the SelectedItem marked.
        /// </summary>
        public void ShowPopup(Point location)
        {
            int padding = 6.GetDPISize(DPI);
            this.labelTitle.Font = CachedFonts.GetFont(titleFont, DPI);
            this.labelTitle.Height = 28.GetDPISize(DPI);
            this.labelTitle.Padding = new Padding(padding, 0, padding, 0);
            this.labelTitle.Text = Title;
            this.listItems.Font = CachedFonts.GetFont(itemFont, DPI);
            this.listItems.Items.Clear();
            if (Items != null)
            {
                this.listItems.Items.AddRange(Items.ToArray());
            }
            this.listItems.SelectedItem = SelectedItem;

            int width = TextRenderer.MeasureText(Title ?? String.Empty, this.labelTitle.Font).Width + padding * 2;
            foreach (object item in this.listItems.Items)
            {
                width = Math.Max(width, TextRenderer.MeasureText(item.ToString(), this.listItems.Font).Width + SystemInformation.VerticalScrollBarWidth + padding);
            }
            int rows = Math.Max(1, Math.Min(this.listItems.Items.Count, maxVisibleItems));
            this.host.Size = new Size(Math.Min(width, 600.GetDPISize(DPI)), this.labelTitle.Height + rows * this.listItems.ItemHeight);
            this.dropDown.Show(location);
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
