using System.Windows.Forms;

namespace AddinExpress.AddIns.ObdelixControls
{
    /// <summary>
    /// Double-buffered panel, so the pane does not flicker when its contents are laid out again.
    /// </summary>
    public class SimplePanel : Panel
    {
        public SimplePanel()
        {
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// Double-buffered label; the panes paint its text themselves in its Paint event.
    /// </summary>
    public class SimpleLabel : Label
    {
        public SimpleLabel()
        {
            this.DoubleBuffered = true;
        }
    }
}
