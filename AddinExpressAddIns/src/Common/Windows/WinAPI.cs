using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Common.Windows
{
    /// <summary>
    /// The Windows API calls of the shared library. Where there is no Windows API (Mono on Linux)
    /// each one does the same through Windows Forms.
    /// </summary>
    public static class WinAPI
    {
        private static readonly bool isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool postMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        private static extern IntPtr getActiveWindow();

        [DllImport("kernel32.dll", EntryPoint = "GetUserDefaultLCID")]
        private static extern int getUserDefaultLCID();

        /// <summary>
        /// Queues the message for the window's WndProc and returns at once; false when the handle
        /// is no window of this process (off Windows) or the call failed.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (isWindows)
            {
                return postMessage(hWnd, msg, wParam, lParam);
            }
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return false;
            }
            Message m = Message.Create(hWnd, msg, wParam, lParam);
            control.BeginInvoke(new Action(() => wndProc.Invoke(control, new object[] { m })));
            return true;
        }

        /// <summary>
        /// The active window's handle, or IntPtr.Zero when none is active.
        /// </summary>
        public static IntPtr GetActiveWindow()
        {
            if (isWindows)
            {
                return getActiveWindow();
            }
            Form form = Form.ActiveForm;
            return form != null ? form.Handle : IntPtr.Zero;
        }

        /// <summary>
        /// The locale ID of the user's regional settings.
        /// </summary>
        public static int GetUserDefaultLCID()
        {
            return isWindows ? getUserDefaultLCID() : CultureInfo.CurrentCulture.LCID;
        }
    }
}
