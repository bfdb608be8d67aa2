using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// Multiline text box whose height follows its text, but never drops below its height at
    /// construction.
    /// </summary>
    public class AutoSizeTextBox : TextBox
    {
        // Private Members
        private int         _origHeight;
        private Boolean     _autosize;
        private System.ComponentModel.IContainer components = null;

        public Boolean Autosize
        {
            get { return _autosize; }
            set { _autosize = value; } 
        }
        
        public AutoSizeTextBox()
            : base()
        {
            // This call is required by the designer.
            InitializeComponent();

            // Taken after InitializeComponent has made the box multiline; serves as the minimum
            // height.
            this._origHeight    = this.Height;
            this._autosize      = true;

            ReSizeHeight();
        }

        /// <summary>
        /// Resizes the Height of the control to fit its Text.
        /// </summary>
        public void ResizeHeight()
        {
            ReSizeHeight();
        }

        /// <summary>
        /// Handles Changes in the Size of the Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoSizeTextBox_SizeChanged( object sender, EventArgs e )
        {
            if( this._autosize )
            {
                ReSizeHeight();
            }
        }


        /// <summary>
        /// Handles Changes in Text inside the Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoSizeTextBox_TextChanged( object sender, EventArgs e )
        {
            // Unhooked while resizing so the height change does not run ReSizeHeight again.
            // SizeChanged is only subscribed here, so resizing on size changes starts after the
            // first text change.
            this.SizeChanged -= new EventHandler( this.AutoSizeTextBox_SizeChanged );
            if( this._autosize )
            {
                ReSizeHeight();
            }
            this.SizeChanged +=  new EventHandler( this.AutoSizeTextBox_SizeChanged );
        }

        /// <summary>
        /// Widens the control to fit the length of the Text property.
        /// </summary>
        public void ResizeWidth()
        {
            Graphics g      = Graphics.FromHwnd( this.Handle );
            SizeF    strlen = g.MeasureString( this.Text, this.Font );
            g.Dispose();

            if( strlen.Width > this.Width )
            {
                this.Width  = ( int )strlen.Width;
            }
        }


        private void ReSizeHeight()
        {
            Graphics g = Graphics.FromHwnd( this.Handle );
            int width  = this.Width;

            // Each line counts at least one font height, wrapped to the current width. For three
            // short lines at Font.Height 13 with margins of 3 and 3, the height is 39 + 1 + 6 =
            // 46.
            float lineHeight   = 0;
            float strHeight    = Font.Height;

            // If the texbox text is empty, lines[] will be an empty array.
            // and the method won't Re-Size (Estimates) correctly.

            foreach( string line in Lines )
            {
                lineHeight = lineHeight +  Math.Max( g.MeasureString( line, this.Font, width ).Height, strHeight );
            }
            g.Dispose();

            // Minimum of 1 Character Height.

            this.Height = ( int )lineHeight + 1 + this.Margin.Top + this.Margin.Bottom;


            // Keeps the construction height as a floor.
            if( this.Height < this._origHeight )
            {
                this.Height = this._origHeight;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Multiline = true;
            this.TextChanged += new System.EventHandler( this.AutoSizeTextBox_TextChanged );
            this.ResumeLayout( false );
        }
    }
}
