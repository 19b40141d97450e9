// Stand-in for the DevExpress XtraTreeList and XtraTab controls the add-in's shared library restyles: a tree view with columns, a tab control.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// TreeList is a plain TreeView whose RowHeight sets ItemHeight, while its columns, column
    /// panel height and focused or selected row appearances are stored but never drawn, unlike in
    /// DevExpress.
    /// </summary>
    public class TreeListOptionsColumn
    {
        public bool FixedWidth { get; set; }
    }

    public class TreeListColumn
    {
        public TreeListColumn()
        {
            OptionsColumn = new TreeListOptionsColumn();
        }

        public TreeListOptionsColumn OptionsColumn { get; private set; }
        public int Width { get; set; }
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeListAppearance
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject(null);
        public AppearanceObject FocusedRow { get; } = new AppearanceObject(null);
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject(null);
        public AppearanceObject SelectedRow { get; } = new AppearanceObject(null);
    }

    /// <summary>Tree view whose row height is the tree's item height.</summary>
    public class TreeList : TreeView
    {
        public TreeList()
        {
            Appearance = new TreeListAppearance();
            Columns = new List<TreeListColumn>();
        }

        public TreeListAppearance Appearance { get; private set; }
        public List<TreeListColumn> Columns { get; private set; }
        public int ColumnPanelRowHeight { get; set; }

        public int RowHeight
        {
            get { return ItemHeight; }
            set { ItemHeight = value; }
        }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl
    {
    }

    public class XtraTabPage : TabPage
    {
    }
}
