using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
	/// <summary>
	/// This dialog displays a static dialog box with a formatted message and a
	/// Progress bar.
	/// </summary>
	[DesignerCategory("")]
	public class FormProgressDialog : System.Windows.Forms.Form
	{
		#region attributes
		private System.ComponentModel.IContainer components;
		private ProgressBar _progressBar;
		private Label _labelStatus;
		#endregion

		#region properties

		/// <summary>
		/// Access to the message status text
		/// </summary>
		public Label StatusLabel
		{
			// The control itself is exposed, so callers change its text directly. Like any
			// WinForms control, it must be updated on the UI thread.
			get { return _labelStatus; }
		}

		/// <summary>
		/// Access to the ProgressBar bar
		/// </summary>
		public ProgressBar ProgressBar
		{
			get { return _progressBar; }
		}

		#endregion

		#region construction / dispose

        /// <summary>
        /// This constructor will instantiate a FormProgressDialog and will
        /// lay out its controls.
        /// </summary>
        internal FormProgressDialog()
		{
			_progressBar = new ProgressBar();
			_labelStatus = new Label();
            
            // Layout is suspended while the controls are sized and placed, so it runs once when
            // ResumeLayout(false) is called.
            this.SuspendLayout();

            //
            // ProgressBar
            //
            this._progressBar.Location = new Point(12, 39);
            // The marquee speed only matters if a caller switches the bar to the marquee style.
            // Step 1 makes each PerformStep add one to Value.
            this._progressBar.MarqueeAnimationSpeed = 50;
            this._progressBar.Size = new Size(335, 25);
            this._progressBar.Step = 1;

            //
            // labelStatus
            //
            this._labelStatus.Location = new Point(12, 9);
            this._labelStatus.Size = new Size(335, 27);
            this._labelStatus.Text = "Processing...";
            this._labelStatus.TextAlign = ContentAlignment.MiddleLeft;

            //
            // FormProgressDialog
            //
            this.AutoScaleDimensions	= new SizeF(6F, 13F);
			this.AutoScaleMode			= AutoScaleMode.Font;
			this.ClientSize				= new Size(359, 76);
			this.Controls.Add(this._labelStatus);
			this.Controls.Add(this._progressBar);
			this.DoubleBuffered			= true;
			this.FormBorderStyle		= FormBorderStyle.FixedDialog;
			// Key events reach the form before the focused child control.
			this.KeyPreview				= true;
			this.MaximizeBox			= false;
			// Minimum and maximum sizes are equal, so the 375x115 window cannot be resized. This
			// outer size wraps the 359x76 client area.
			this.MaximumSize			= new Size(375, 115);
			this.MinimizeBox			= false;
			this.MinimumSize			= new Size(375, 115);
			this.ShowIcon				= false;
			this.ShowInTaskbar			= false;
			this.StartPosition			= FormStartPosition.CenterParent;
			this.Text					= "Progress";
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The constructor never assigns components, so the null check keeps Dispose from
			// throwing.
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
