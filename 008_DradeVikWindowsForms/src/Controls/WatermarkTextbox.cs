using System;
using System.Windows.Forms;
using System.Drawing;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// The hint is a separate grey label placed in the parent container over the text box, not
    /// drawn inside it.
    /// </summary>
    public class WatermarkTextbox : TextBox
    {
        Label label_watermark = new Label {AutoSize = true, ForeColor = Color.Gray, Cursor = Cursors.IBeam};
        Control watermarkParent;
        public string Watermark {
            get => label_watermark.Text;
            set => label_watermark.Text = value;
        }

        public WatermarkTextbox()
        {
            // The wiring waits for the handle, when Parent is known.
            HandleCreated += WatermarkTextbox_HandleCreated;
        }

        private void WatermarkTextbox_HandleCreated(object sender, EventArgs e)
        {
            VisibleChanged += WatermarkTextbox_VisibleChanged;
            TextChanged += WatermarkTextbox_TextChanged;
            Resize += WatermarkTextbox_Resize;
            Move += WatermarkTextbox_Move;
            EnabledChanged += WatermarkTextbox_EnabledChanged;

            // A label added to a TableLayoutPanel would be laid out as a new cell, so the label
            // goes into the first ancestor that is not one.
            Control parent = this.Parent;
            if (parent is TableLayoutPanel) {
                while (parent is TableLayoutPanel) {
                    parent = parent.Parent;
                }
            }
            // Without a parent the label is never shown.
            if(parent!=null)
                parent.Controls.Add(label_watermark);
            watermarkParent= parent;

            // Puts the label above the text box in z-order.
            label_watermark.BringToFront();
            label_watermark.Click += Label_watermark_Click;

            // The handlers ignore sender and e, so they are called once with null to match the
            // current state.
            WatermarkTextbox_Resize(null, null);
            WatermarkTextbox_TextChanged(null, null);
            WatermarkTextbox_VisibleChanged(null, null);
            WatermarkTextbox_EnabledChanged(null,null);
        }

        private void WatermarkTextbox_EnabledChanged(object sender, EventArgs e)
        {
            // Follows the grey background of a disabled text box.
            if (this.Enabled) label_watermark.BackColor = this.BackColor;
            else label_watermark.BackColor = SystemColors.Control;
        }
        private void Label_watermark_Click(object sender, EventArgs e)
        {
            this.Focus();
        }
        private void WatermarkTextbox_Move(object sender, EventArgs e)
        {
            WatermarkTextbox_Resize(null, null);
        }

        private void WatermarkTextbox_Resize(object sender, EventArgs e)
        {
            // 5 px from the left and centred vertically: a 20 px box with a 13 px label gives y +
            // 10 - 6 = y + 4.
            label_watermark.Location = new System.Drawing.Point(this.Location.X + 5, this.Location.Y + ((this.Height / 2) - (label_watermark.Height / 2)));
            label_watermark.BackColor = this.BackColor;
        }

        private void WatermarkTextbox_TextChanged(object sender, EventArgs e)
        {
            // The hint is visible only while the text is empty.
            label_watermark.Visible = (this.Text.Length == 0);
        }
        private void WatermarkTextbox_VisibleChanged(object sender, EventArgs e)
        {
            label_watermark.Visible = (this.Text.Length == 0);
        }

        ~WatermarkTextbox() {
            VisibleChanged -= WatermarkTextbox_VisibleChanged;
            TextChanged -= WatermarkTextbox_TextChanged;
            Resize -= WatermarkTextbox_Resize;
            Move -= WatermarkTextbox_Move;
            label_watermark.Click -= Label_watermark_Click;
            EnabledChanged -= WatermarkTextbox_EnabledChanged;
            HandleCreated -= WatermarkTextbox_HandleCreated;
        }
    }
}
