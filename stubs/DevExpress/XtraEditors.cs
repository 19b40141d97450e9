// Stand-in for the DevExpress XtraEditors controls the add-in uses, each a plain WinForms control underneath: buttons, panels, labels, check box, combo box, editors.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Maps the editor classes onto plain WinForms controls: setters translate onto the underlying
    /// control (text style to DropDownStyle, border enums to BorderStyle, AutoSizeMode to
    /// AutoSize), while LookAndFeel, Buttons and most flags are only stored.
    /// </summary>
    public enum BorderStyles { Default, NoBorder }

    public enum TextEditStyles { Standard, DisableTextEditor }

    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; private set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal }

    public enum HighlightStyle { Default, Standard }

    /// <summary>Editor settings; Appearance is applied to the editor.</summary>
    public class EditorProperties : ISupportInitialize
    {
        public EditorProperties(Control owner)
        {
            Appearance = new AppearanceObject(owner);
            Buttons = new List<EditorButton>();
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public bool AutoHeight { get; set; }
        public List<EditorButton> Buttons { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ComboBoxEditProperties : EditorProperties
    {
        private readonly ComboBox owner;
        private TextEditStyles textEditStyle;
        private int dropDownItemHeight;

        public ComboBoxEditProperties(ComboBox owner) : base(owner)
        {
            this.owner = owner;
            // These state appearances have no owner, so their colours and fonts never reach the
            // combo box in this stub, whereas DevExpress uses them for the disabled, drop-down,
            // focused and read-only states.
            AppearanceDisabled = new AppearanceObject(null);
            AppearanceDropDown = new AppearanceObject(null);
            AppearanceFocused = new AppearanceObject(null);
            AppearanceReadOnly = new AppearanceObject(null);
            dropDownItemHeight = owner.ItemHeight;
        }

        public AppearanceObject AppearanceDisabled { get; private set; }
        public AppearanceObject AppearanceDropDown { get; private set; }
        public AppearanceObject AppearanceFocused { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public HighlightStyle HighlightedItemStyle { get; set; }

        /// <summary>The items the combo box shows.</summary>
        public ComboBox.ObjectCollection Items
        {
            get { return owner.Items; }
        }

        public int DropDownItemHeight
        {
            get { return dropDownItemHeight; }
            set { dropDownItemHeight = value; owner.ItemHeight = value; }
        }

        /// <summary>DisableTextEditor lets the user only pick from the list.</summary>
        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set
            {
                textEditStyle = value;
                owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }
    }

    public class CheckEditProperties : EditorProperties
    {
        private readonly CheckBox owner;

        public CheckEditProperties(CheckBox owner) : base(owner)
        {
            this.owner = owner;
        }

        public bool AutoWidth
        {
            get { return owner.AutoSize; }
            set { owner.AutoSize = value; }
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = new AppearanceObject(this);
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public bool AutoWidthInLayoutControl { get; set; }

        /// <summary>The size that fits the caption.</summary>
        public Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            Appearance = new AppearanceObject(this);
            LookAndFeel = new UserLookAndFeel();
            BorderStyle = BorderStyles.Default;
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label
    {
        private BorderStyles borderStyle;
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            Appearance = new AppearanceObject(this);
            LookAndFeel = new UserLookAndFeel();
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        /// <summary>
        /// Stored only: tags in the text are shown as typed in this stub, whereas DevExpress
        /// formats them when this is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }

        /// <summary>None keeps the size that is set; the other modes fit the label to its text.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; }
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>The size that fits the text.</summary>
        public Size CalcBestSize()
        {
            return GetPreferredSize(Size.Empty);
        }
    }

    /// <summary>Label whose text may hold a link as &lt;href=target&gt;caption&lt;/href&gt;; a click raises HyperlinkClick with the target.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        /// <summary>
        /// Only the first href tag's target is kept, with surrounding quotes trimmed, though every
        /// href tag is reduced to its caption; any click on the label raises HyperlinkClick, while
        /// DevExpress raises it only for clicks on the link text, and LinkVisited changes nothing
        /// here.
        /// </summary>
        private static readonly Regex linkTag = new Regex("<href=([^>]*)>(.*?)</href>", RegexOptions.Singleline);
        private string link;

        public event HyperlinkClickEventHandler HyperlinkClick;

        public bool LinkVisited { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                Match m = linkTag.Match(value ?? string.Empty);
                link = m.Success ? m.Groups[1].Value.Trim('"', '\'') : null;
                base.Text = linkTag.Replace(value ?? string.Empty, "$2");
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            if (link != null && HyperlinkClick != null)
                HyperlinkClick(this, new HyperlinkClickEventArgs { Link = link });
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new CheckEditProperties(this);
        }

        public CheckEditProperties Properties { get; private set; }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new ComboBoxEditProperties(this);
        }

        public ComboBoxEditProperties Properties { get; private set; }
    }

    public class ButtonEdit : TextBox
    {
    }

    public class SpinEdit : NumericUpDown
    {
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance = new AppearanceObject(this);
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}
