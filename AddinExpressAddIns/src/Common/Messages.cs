using System.Windows.Forms;
using AddinExpress.AddIns.Forms;
using AddinExpress.AddIns.Common.Windows;
using System.Reflection;

namespace AddinExpress.AddIns.Common {
    /// <summary>
    /// Displays a message box, which can contain text, buttons, and symbols.
    /// </summary>
    public static class Messages 
    {
        #region Implementation

        /// <summary>
        /// Shows an owner-less message box. The core overload then falls back to the active window
        /// as owner. No checkbox and no link are shown, and the unused choice flag is dropped.
        /// </summary>
        private static DialogResult show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool RememberChoice = false;
            return show(null, text, caption, buttons, icon, null, ref RememberChoice, false);
        }

        /// <summary>
        /// Shows a message box for the given owner with no checkbox and no link. Callers that need
        /// the checkbox state must use an overload that takes it by reference.
        /// </summary>
        private static DialogResult show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool RememberChoice = false;
            return show(owner, text, caption, buttons, icon, null, ref RememberChoice, false);
        }

        /// <summary>
        /// Forwards with closeDialogWhenClickLink set to false, so clicking a link leaves the
        /// dialog open.
        /// </summary>
        private static DialogResult show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string checkCaption, ref bool checkValue, bool showLink)
        {
            return show(owner, text, caption, buttons, icon, checkCaption, ref checkValue, showLink, false); 
        }

        /// <summary>
        /// Core of every public overload. It resolves an owner window, turns off the owner's
        /// selection manager while the modal box is up, and then restores it.
        /// </summary>
        private static DialogResult show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, string checkCaption, ref bool checkValue, bool showLink, bool closeDialogWhenClickLink)
        {
            // A null owner, or one without a window handle yet, is replaced by the thread's active
            // window. This keeps the box parented, and owner.Handle below is never read from a
            // null owner.
            if ((owner == null) || (owner.Handle == System.IntPtr.Zero))
            {
                owner = new Win32WindowAdapter(WinAPI.GetActiveWindow());
            }
            // selectionManagerEnabled starts as true. If no manager is found, the restore step
            // below is skipped, because it also requires a non-null manager.
            object selectionManager = null;
            object selectionManagerEnabled = true;
            // The owner may be a foreign window with no managed Control, or the property read may
            // throw. Any failure here just means no selection manager is touched.
            try
            {
                Control ownerControl = Control.FromHandle(owner.Handle);
                if (ownerControl != null)
                {
                    // The property is looked up by name through reflection, so any control type
                    // that exposes a SelectionManager property is handled without a compile-time
                    // reference to its type.
                    var smProp = ownerControl.GetType().GetProperty("SelectionManager");
                    if (smProp != null)
                    {
                        selectionManager = ownerControl.GetType().InvokeMember("SelectionManager", BindingFlags.GetProperty, null, ownerControl, new object[] { });
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // These reflection calls sit outside the try block. If the manager exists but has no
            // readable or writable Enabled property, the exception reaches the caller before any
            // box is shown.
            if (selectionManager != null)
            {
                selectionManagerEnabled = selectionManager.GetType().InvokeMember("Enabled", BindingFlags.GetProperty, null, selectionManager, null);
                // The manager is disabled only if it was enabled. Restoring happens under the same
                // condition, so a manager that was already off is left off.
                if ((bool)selectionManagerEnabled)
                {
                    selectionManager.GetType().InvokeMember("Enabled", BindingFlags.SetProperty, null, selectionManager, new object[] { false });
                }
            }
            // The first button is always the default. checkValue is passed by reference, so the
            // caller's variable receives the checkbox state the user left.
            var result = AddinExpress.AddIns.Forms.obdelixMessageBoxForm.Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, checkCaption, ref checkValue, showLink, closeDialogWhenClickLink);
            // This restore step is not in a finally block. If Show throws, the manager stays
            // disabled.
            if (selectionManager != null && (bool)selectionManagerEnabled)
            {
                // This writes back the value read earlier, which this branch guarantees is true.
                selectionManager.GetType().InvokeMember("Enabled", BindingFlags.SetProperty, null, selectionManager, new object[] { selectionManagerEnabled });
            }
            return result;
        }

        #endregion Implementation

        #region Members

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowMessage(string text, string caption)
        {
            // A null owner makes the core overload use the active window.
            return ShowMessage(null, text, caption);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowMessage(IWin32Window owner, string text, string caption)
        {
            // A plain message has an OK button only and no icon.
            return show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }


        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowWarning(string text, string caption)
        {
            // The choice flag is a local, so the checkbox is never shown and its state is thrown
            // away.
            bool RememberChoice = false;
            return ShowWarning(text, caption, MessageBoxButtons.OK, null, ref RememberChoice);
        }

        /// <summary>
        /// The message box shows no window icon, so the product icon is not used.
        /// </summary>
        public static DialogResult ShowWarning(System.Drawing.Icon icon, string text, string caption)
        {
            return ShowWarning(text, caption);
        }

        /// <summary>
        /// Shows a link when showLink is true, otherwise the same as the two-argument overload.
        /// </summary>
        public static DialogResult ShowWarning(string text, string caption, bool showLink)
        {
            bool RememberChoice = false;
            return show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, null, ref RememberChoice, showLink);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowWarning(string text, string caption, MessageBoxButtons buttons)
        {
            bool RememberChoice = false;
            return ShowWarning(text, caption, buttons, null, ref RememberChoice);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption)
        {
            bool RememberChoice = false;
            return ShowWarning(owner, text, caption, MessageBoxButtons.OK, null, ref RememberChoice);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            bool RememberChoice = false;
            return ShowWarning(owner, text, caption, buttons, null, ref RememberChoice);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="checkCaption">A caption for the checkBox</param>
        /// <param name="checkValue">The "check" checkbox state.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowWarning(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return ShowWarning(null, text, caption, buttons, checkCaption, ref checkValue);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="checkCaption">A caption for the checkBox</param>
        /// <param name="checkValue">The "check" checkbox state.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            // All ShowWarning overloads end here with the warning icon and no link.
            return show(owner, text, caption, buttons, MessageBoxIcon.Warning, checkCaption, ref checkValue, false);
        }


        /// <summary>
        /// Same as ShowWarning, except that the core overload is called with showLink set to true.
        /// </summary>
        public static DialogResult ShowWarningLink(string text, string caption)
        {
            bool RememberChoice = false;
            return ShowWarningLink(text, caption, MessageBoxButtons.OK, null, ref RememberChoice);
        }

        /// <summary>
        /// The showLink argument is ignored, and a link is shown regardless, because every
        /// ShowWarningLink path passes true.
        /// </summary>
        public static DialogResult ShowWarningLink(string text, string caption, bool showLink)
        {
            bool RememberChoice = false;
            return ShowWarningLink(text, caption, MessageBoxButtons.OK, null, ref RememberChoice);
        }

        public static DialogResult ShowWarningLink(string text, string caption, MessageBoxButtons buttons)
        {
            bool RememberChoice = false;
            return ShowWarningLink(text, caption, buttons, null, ref RememberChoice);
        }

        public static DialogResult ShowWarningLink(IWin32Window owner, string text, string caption)
        {
            bool RememberChoice = false;
            return ShowWarningLink(owner, text, caption, MessageBoxButtons.OK, null, ref RememberChoice);
        }

        public static DialogResult ShowWarningLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            bool RememberChoice = false;
            return ShowWarningLink(owner, text, caption, buttons, null, ref RememberChoice);
        }

        public static DialogResult ShowWarningLink(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return ShowWarningLink(null, text, caption, buttons, checkCaption, ref checkValue);
        }

        /// <summary>
        /// A link is shown, but clicking it does not close the dialog.
        /// </summary>
        public static DialogResult ShowWarningLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return show(owner, text, caption, buttons, MessageBoxIcon.Warning, checkCaption, ref checkValue, true);
        }



        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowInformation(string text, string caption)
        {
            // This path uses the private overload with no owner, so the core falls back to the
            // active window.
            return show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowInformation(IWin32Window owner, string text, string caption)
        {
            return show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The message box shows no window icon, so the product icon is not used.
        /// </summary>
        public static DialogResult ShowInformation(System.Drawing.Icon icon, string text, string caption)
        {
            return ShowInformation(text, caption);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowInformation(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            // The checkbox state is written back to checkValue. No link is shown.
            return show(null, text, caption, buttons, MessageBoxIcon.Information, checkCaption, ref checkValue, false);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowInformation(string text, string caption, MessageBoxButtons buttons)
        {
            return show(null, text, caption, buttons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowInformation(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return show(owner, text, caption, buttons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowInformationLink(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowInformationLink(null, text, caption, buttons);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowInformationLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            bool checkValue = false;
            // The checkbox caption is empty rather than null, so no checkbox is shown; the link is
            // shown, and clicking it closes the dialog.
            return show(owner, text, caption, buttons, MessageBoxIcon.Information, string.Empty, ref checkValue, true, true);
        }

        public static DialogResult ShowInformationLink(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            // Like the overload above, this one shows the link, and clicking it closes the
            // dialog.
            return show(owner, text, caption, buttons, MessageBoxIcon.Information, checkCaption, ref checkValue, true, true);
        }

        /// <summary>
        /// A null checkbox caption is passed. checkValue is still threaded through by reference, so
        /// it comes back with whatever state the dialog leaves it in.
        /// </summary>
        public static DialogResult ShowInformationLink(string text, string caption, MessageBoxButtons buttons, ref bool checkValue)
        {
            return ShowInformationLink(text, caption, buttons, null, ref checkValue);
        }

        public static DialogResult ShowInformationLink(string text, string caption, MessageBoxButtons buttons, string checkCaption, ref bool checkValue)
        {
            return ShowInformationLink(null, text, caption, buttons, checkCaption, ref checkValue); 
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowError(string text, string caption)
        {
            return ShowError(null, text, caption);

        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowError(IWin32Window owner, string text, string caption)
        {
            // An error box has an OK button only.
            return show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error); 
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowQuestion(string text, string caption)
        {
            return ShowQuestion(null, text, caption); 
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowQuestion(string text, string caption, MessageBoxButtons buttons)
        {
            return show(null, text, caption, buttons, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowQuestion(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return show(owner, text, caption, buttons, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the message box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowQuestion(IWin32Window owner, string text, string caption)
        {
            // With only an owner given, a question defaults to OK and Cancel rather than Yes and
            // No.
            return show(owner, text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question); 
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="checkCaption">A caption for the checkBox</param>
        /// <param name="checkValue">The "check" checkbox state.</param>
        /// <returns>One of the <see cref="DialogResult"/>  values.</returns>
        public static DialogResult ShowQuestion(string text, string caption, string checkCaption, ref bool checkValue)
        {
            // The checkbox question uses OK and Cancel. The checkbox state comes back through
            // checkValue.
            return show(null, text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, checkCaption, ref checkValue, false);
        }

        #endregion Members
    }
    

}
