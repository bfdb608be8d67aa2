/*
 * A Windows Forms user control that pairs a caption label with one input control, either a text
 * box or a combo box. The constructor runs Init, which creates a Graphics object for measuring
 * caption text, sets and places the caption, then sizes the whole control around label and input
 * and adds both as children. Setting ControlType swaps in a new input control and resizes; setting
 * TitlePosition moves only the label. The measured caption size in _labelSize is shared by the
 * Title setter and RePositionLabel.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace DradeVik.Windows.Forms
{

    /// <summary>
    /// Summary description for InputControl
    /// </summary>
    public class InputControl : UserControl
    {
        public enum ControlTypes { TextBox, ComboBox };
        #region Privates
        /// <summary>
        /// Created in Init and kept so the Title setter can measure text; disposed in Dispose.
        /// </summary>
        private Graphics _g;
        /// <summary>
        /// Measured pixel size of the caption text, not the label's Width and Height; used for
        /// Bottom and Right placement.
        /// </summary>
        private Size _labelSize;
        private System.ComponentModel.Container components = null;
        #endregion
        
        private string _iso3LangCode = CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
        private Control _control = new TextBox();
        private ControlTypes _ctrlType = ControlTypes.TextBox;
        private int _padding = 2;
        private Label _label = new Label();
        private LabelPosition _labelPosition = LabelPosition.Top;
        private int _titlePadding = 2;

        public InputControl()
        {
            InitializeComponent();
            Init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && _g != null)
            {
                _g.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        [System.ComponentModel.Category("Design")]
        [System.ComponentModel.Browsable(true)]
        public ControlTypes ControlType
        {
            get
            {
                return _ctrlType;
            }
            set
            {
                _ctrlType = value;
                // The old child is removed and a fresh control is created, so text or settings of
                // the replaced control are not carried over.
                Controls.Remove(_control);
                switch (value)
                {
                    case ControlTypes.ComboBox: _control = new ComboBox(); break;
                    case ControlTypes.TextBox: _control = new TextBox(); break;
                }
                InitControl();
                Controls.Add(_control);
            }
        }
        public int Padding
        {
            get
            {
                return _padding;
            }
            set
            {
                // Only stores the value; layout picks it up the next time InitControl runs, such
                // as on a ControlType change.
                _padding = value;
            }
        }
        private void InitControl()
        {
            _control.Location = new Point(Padding, Padding);
            //control dimensions int
            int nAllPdding = 2 * Padding + 2 * TitlePadding;
            // With input 100x20, label 100x23 and both paddings 2, the sum is 8, so the control
            // becomes 208x51.
            this.Size = new Size(_control.Width + _label.Width + nAllPdding,
                                _control.Height + _label.Height + nAllPdding);

            //control pos
            Point pt = new Point(Padding, Padding);
            // Puts the input under the label: with the same numbers it lands at (2, 27).
            pt.Y += (_label.Height + TitlePadding);
            _control.Location = pt;
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        public string Title
        {
            get
            {
                return _label.Text;
            }
            set
            {
                _label.Text =value;
                // Needs _g, so this setter works only after Init has created it; the label itself
                // is not resized here.
                _labelSize = _g.MeasureString(_label.Text, _label.Font).ToSize();
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Where to Position the label of this Control")]
        [System.ComponentModel.Category("Layout")]
        public LabelPosition TitlePosition
        {
            get
            {
                return _labelPosition;
            }
            set
            {
                _labelPosition = value;

                // Only moves the label; the control's size and the input's location stay as they
                // were.
                RePositionLabel();
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Layout")]
        public int TitlePadding
        {
            get
            {
                return _titlePadding;
            }
            set
            {
                // Only stores the value; label and input keep their positions until they are laid
                // out again.
                _titlePadding = value;
            }
        }

        public ContentAlignment TitleAlignement
        {
            get
            {
                return _label.TextAlign;
            }
            set
            {
                _label.TextAlign = value;
            }
        }
        private void InitTitle()
        {
            Title = "Title";
            RePositionLabel();
        }
        private void RePositionLabel()
        {
            Point pt = new Point(TitlePadding, TitlePadding);
            switch (TitlePosition)
            {
                case LabelPosition.Top:
                    pt.X = TitlePadding;
                    pt.Y = TitlePadding;
                    break;
                case LabelPosition.Bottom:
                    pt.X = TitlePadding;
                    // With Height 51, TitlePadding 2, input height 20 and measured height 15, Y is
                    // 51-2-20-15 = 14.
                    pt.Y = Height - TitlePadding - _control.Height - _labelSize.Height;
                    break;
                case LabelPosition.Left:
                    pt.X = TitlePadding;
                    pt.Y = TitlePadding;
                    break;
                case LabelPosition.Right:
                    // Same idea horizontally: Width 208, padding 2, input width 100, measured
                    // width 40 gives X = 66.
                    pt.X = Width - TitlePadding - _control.Width - _labelSize.Width;
                    pt.Y = TitlePadding;
                    break;
            }
            _label.Location = pt;
        }
        private void Init()
        {
            // Must come before InitTitle, because setting Title measures text with _g.
            _g = CreateGraphics();
            //label size
            _labelSize = _g.MeasureString(_label.Text, _label.Font).ToSize();

            // Batches layout while both children are added; ResumeLayout below releases it.
            SuspendLayout();

            //Init Label
            InitTitle();
            Controls.Add(_label);

            //init Control
            InitControl();
            // InitControl has already sized the control using the label's current Width and
            // Height.
            Controls.Add(_control);

            ResumeLayout();
        }
    }
}
