/*
 * Holds progress values (position, maximum, hint text) and passes each change to a progress form.
 * When built with an owner form it calls that form directly. Otherwise SendParam copies the values
 * into unmanaged memory and posts that address with cmdParamChanged to the window in
 * ProgressForm.CurrentHandle. Cancel reads the static ProgressForm.Cancel flag in both cases.
 * Setting MaxValue resets position to zero, so set the maximum before stepping.
 */
using System;

namespace AddinExpress.AddIns.Templates
{
    public class ProgressValueArgs : EventArgs, IDisposable
    {
        public object DataObj;
        /// <summary>
        /// Have to use UpdatePosition() function    
        /// </summary>
        public int position;
        /// <summary>
        /// Maximum value
        /// </summary>
        public int maxValue;
        /// <summary>
        /// When null, every update goes through SendParam instead of the form.
        /// </summary>
        private ProgressForm owner;
        [NonSerialized]
        private string text = string.Empty;
        internal ProgressValueArgs(ProgressForm AOwner)
        {
            this.owner = AOwner;
        }
        public ProgressValueArgs()
        {
        }
        /// <summary>
        /// Maximum value
        /// </summary>        
        public int MaxValue
        {
            get { return this.maxValue; }
            // Example: setting MaxValue to 10 sets position to 0 and reports 0 of 10 at once.
            set { this.maxValue = value; this.position = 0; if (this.owner != null) { this.owner.SetProgressValue(this.position, this.maxValue); } else { SendParam(); } }
        }
        /// <summary>
        /// Text in progress bar
        /// </summary>   
        public string Text
        {
            get { return this.text; }
            set { this.text = value; if (this.owner != null) { this.owner.lblHint.Text = this.text; }else { SendParam(); } }            
        }

        private void SendParam() 
        {
            // If no progress window handle is set, the update is not sent anywhere.
            IntPtr h = ProgressForm.CurrentHandle;
            if (h != IntPtr.Zero)
            {
                ProgressValueParams paramV;
                paramV.Position = this.position;
                paramV.MaxValue = this.maxValue;
                paramV.Text = this.text;
                // The struct is copied into unmanaged memory so its address can travel as the
                // posted message's last argument.
                IntPtr paramAddr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(paramV));
                System.Runtime.InteropServices.Marshal.StructureToPtr(paramV, paramAddr, false);
                ProgressForm.MsgProgressCommand.PostMessage(h, (IntPtr)(int)ProgressCommand.cmdParamChanged, paramAddr);
            }
        
        }
        /// <summary>
        /// Is state cancel or not
        /// </summary>   
        public bool Cancel { get { return ProgressForm.Cancel; } }
        /// <summary>
        /// Update progress bar with next integer value
        /// </summary>   
        public void UpdatePosition()
        {
            if (this.owner != null)
            {
                this.owner.SetProgressValue(this.position, this.maxValue);
            }
            else
            {
                this.SendParam();
            }            
            // The value reported is the one before the increment: the first call shows 0, the
            // second shows 1.
            this.position++;
        }
        /// <summary>
        /// Update progress bar with the assigned integer value
        /// </summary>   
        public void UpdatePosition(int aPosition)
        {
            this.position = aPosition;
            // The value is capped only at the top: UpdatePosition(15) with a maximum of 10 shows
            // 10, while negative values pass through unchanged.
            if (aPosition > this.maxValue) this.position = this.maxValue;
            if (this.owner != null)
            {
                this.owner.SetProgressValue(this.position, this.maxValue);
            }
            else
            {
                this.SendParam();
            }
        }
        void IDisposable.Dispose() { }
        /// <summary>
        /// Window handle of progress form
        /// </summary>   
        public IntPtr ProgressFormHandle 
        { 
            get 
            {
                // The owner form's handle is used before the static current handle.
                if (this.owner != null)
                {
                    return this.owner.Handle;
                }
                else
                {
                    return ProgressForm.CurrentHandle;
                }
            } 
        }
    }
    
    
}
