using System;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary> A label with a small close button after it; the button runs CloseAction.</summary>
    public class LabelWithCloseButton : FlowLayoutPanel
    {
        private readonly Label _label = new Label { AutoSize = true, Margin = new Padding(0, 4, 0, 0) };
        private readonly Button _closeButton = new Button { Text = "x", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlatStyle = FlatStyle.Flat, Margin = new Padding(2, 0, 0, 0) };

        public LabelWithCloseButton()
        {
            AutoSize = true;
            WrapContents = false;
            Controls.Add(_label);
            Controls.Add(_closeButton);
            _closeButton.Click += (sender, e) => CloseAction?.Invoke(this);
        }

        public string LabelText
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        public Action<LabelWithCloseButton> CloseAction { get; set; }
    }
}
