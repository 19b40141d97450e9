/*
 * Scales WinForms and DevExpress control sizes by the ratio of the screen's horizontal DPI to 96,
 * and measures that DPI only once. The recursive walk leaves the root control unchanged. For each
 * descendant it scales either the position and size or only the height of certain editors, and
 * also scales dropdown item heights and tree-list row and fixed column sizes. It does not go
 * inside combo, button or spin editors. Other helpers shrink fonts by one point on OS major
 * version 5, report a screen's working-area size, and choose short ribbon tab names on high-DPI
 * screens that are not wide.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

namespace AddinExpress.AddIns.Common
{
    public static class DPIUtils
    {

        /// <summary>
        /// Cached DPI, where zero means not yet measured.
        /// </summary>
        static float dpi;

        public static float DPI
        {
            get
            {
                // Measures with a temporary form's Graphics and then disposes both, so later calls
                // return the cached value. Nothing synchronizes this between threads.
                if (dpi == 0)
                {
                    Form form = new Form();
                    Graphics g = form.CreateGraphics();
                    dpi = g.DpiX;
                    if (g!=null)
                        g.Dispose();
                    g = null;
                    form.Dispose();
                    form = null;
                }
                return dpi;
            }
        }
       
        public static int GetSizeFromDpiInt(int baseSize)
        {
            // Example: at 144 DPI, 20 becomes 20 * 1.5 = 30. At 120 DPI, 15 * 1.25 = 18.75, which
            // Convert.ToInt32 rounds to 19.
            return Convert.ToInt32(baseSize * (DPI / 96));
        }

        /// <summary>
        /// As GetSizeFromDpiInt, for the given DPI (a form's own) instead of the screen's.
        /// </summary>
        public static int GetDPISize(int baseSize, int dpi)
        {
            // The 96f literal forces float division. Integer division would give 120/96 = 1 and
            // 72/96 = 0.
            return Convert.ToInt32(baseSize * (dpi / 96f));
        }


        public static void RelocateDPIManually(Control parentControl, bool changeLocationAndSize)
        {
            // Both overloads start with firstControl true, so the passed container keeps its own
            // location, size and settings, and only its descendants change.
            relocateDPI(parentControl, changeLocationAndSize, true, true);
        }

        public static void RelocateDPIManually(Control parentControl, bool changeLocationAndSize, bool changeTreeSize)
        {
            relocateDPI(parentControl, changeLocationAndSize, changeTreeSize, true);
        }


        private static void relocateDPI(Control parentControl, bool changeLocationAndSize, bool changeTreeSize, bool firstControl)
        {
            if (parentControl == null)
                return;

            if (!firstControl)
            {

                if (changeLocationAndSize)
                {
                    parentControl.Location = new Point(GetSizeFromDpiInt(parentControl.Location.X), GetSizeFromDpiInt(parentControl.Location.Y));
                    parentControl.Size = new Size(GetSizeFromDpiInt(parentControl.Width), GetSizeFromDpiInt(parentControl.Height));

                }
                else
                {
                    // When location and size are left alone, these three editor types still get a
                    // taller height.
                    if (parentControl is ComboBoxEdit || parentControl is ButtonEdit || parentControl is SpinEdit)
                    {
                        parentControl.Height = GetSizeFromDpiInt(parentControl.Height);
                    }

                }

                if (parentControl is ComboBoxEdit)
                {
                    (parentControl as ComboBoxEdit).Properties.DropDownItemHeight = GetSizeFromDpiInt((parentControl as ComboBoxEdit).Properties.DropDownItemHeight);
                }
                else if (parentControl is TreeList)
                {
                    if (changeTreeSize)
                    {

                        (parentControl as TreeList).RowHeight = GetSizeFromDpiInt((parentControl as TreeList).RowHeight);
                        (parentControl as TreeList).ColumnPanelRowHeight = GetSizeFromDpiInt((parentControl as TreeList).ColumnPanelRowHeight);
                        // Only columns with FixedWidth set are widened. The others keep their
                        // width.
                        foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in (parentControl as TreeList).Columns)
                        {
                            if (col.OptionsColumn.FixedWidth)
                                col.Width = GetSizeFromDpiInt(col.Width);

                        }
                    }
                }
            }

            // The recursion stops at these editors, so their own child controls are never scaled.
            // This check also applies to the root control.
            if ((parentControl is DevExpress.XtraEditors.ComboBoxEdit) ||
                (parentControl is DevExpress.XtraEditors.ButtonEdit) ||
                (parentControl is DevExpress.XtraEditors.SpinEdit))
                return;

            foreach (Control control in parentControl.Controls)
            {

                relocateDPI(control, changeLocationAndSize, changeTreeSize, false);


            }



        }

        /// <summary>
        /// Collects only leaf controls, depth first. A container with children is not added itself,
        /// and one list instance is passed down and returned.
        /// </summary>
        private static List<Control> GetAllControls(Control container, List<Control> list)
        {
            foreach (Control c in container.Controls)
            {

                if (c.Controls.Count > 0)
                    list = GetAllControls(c, list);
                else
                    list.Add(c);
            }

            return list;
        }

        private static List<Control> GetAllControls(Control container)
        {
            return GetAllControls(container, new List<Control>());
        }

        public static void DecreaseFontSize4XP(Control container)
        {
            // Runs only when the OS major version is 5 and otherwise does nothing. Every collected
            // leaf control except a SimpleButton then loses one point of font size.
            if (Environment.OSVersion.Version.Major == 5)
            {
                List<Control> ctlList = GetAllControls(container);
                ctlList.ForEach(DecreaseFont);
            }
        }

        static void DecreaseFont(Control k)
        {
            if (!(k is SimpleButton))
                k.Font = new System.Drawing.Font(k.Font.Name, k.Font.Size - 1);
        }

        /// <summary>
        /// Returns the working-area width of the screen holding the window, or 0 if the lookup
        /// throws or gives null.
        /// </summary>
        public static int GetScreenWidth(IntPtr windowHandle)
        {
            try
            {
                Screen screen = Screen.FromHandle(windowHandle);

                if (screen == null)
                    return 0;

                return screen.WorkingArea.Width;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        public static int GetScreenHeight(IntPtr windowHandle)
        {
            try
            {
                Screen screen = Screen.FromHandle(windowHandle);

                if (screen == null)
                    return 0;

                return screen.WorkingArea.Height;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        public static bool IsShortRibbonTabNames(IntPtr windowHandle)
        {
            // Example: at 144 DPI with a 1920-pixel working area this returns true. At 2560 pixels
            // or wider, or below 144 DPI, it returns false. A failed lookup returns width 0, which
            // counts as narrow.
            if ((DPI >= 144) && (GetScreenWidth(windowHandle) < 2560))
            {
                return true;
            }
            return false;
        }

    }
}
