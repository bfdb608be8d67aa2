/*
 * Shows a fixed-size, topmost, centred splash form that fades in from fully transparent in 0.1
 * opacity steps on a 100 ms timer, with its background image taken from this class's embedded
 * resources. When FleetProperties.SilentMode is set, the form hides itself at construction and
 * again whenever its visibility changes. From construction until the form closes or is disposed,
 * it listens to Application.ThreadException and closes itself when such an exception is raised.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using DradeVik.Resources;


namespace DradeVik.Windows.Forms 
{
	public class SplashScreen : System.Windows.Forms.Form
	{
		#region FORM VARS

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer_fade;

		private bool _vis = false;
		private System.Threading.ThreadExceptionEventHandler _exceptionHandler;

		#endregion

		#region Constructor, Dispose

		public SplashScreen()
		{
            // SilentMode is checked before InitializeComponent and again in the VisibleChanged
            // handler, so a later Show call cannot make the form appear.
            if (TachoPlus.Properties.FleetProperties.SilentMode)
                this.Visible = false;

			InitializeComponent();
			
            string type = String.Empty;
            // With type empty this yields "$TachoPlus", which is lowercased to "$tachoplus" and
            // used as the resource name.
            string strPic = String.Format("$Tacho{0}Plus", type);
            strPic = strPic.ToLower();

            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(SplashScreen));
            // GetObject returns null for a name missing from the resources, which leaves the form
            // without a background image.
            this.BackgroundImage = (System.Drawing.Image)rm.GetObject(strPic);

			SubscribeExceptionHandler();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#endregion

		#region WINDOWS FORM DESIGNER

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.timer_fade = new System.Windows.Forms.Timer(this.components);
            // 
            // timer_fade
            // 
            this.timer_fade.Tick += new System.EventHandler(this.timer_fade_Tick);
            // 
            // SplashScreen
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(376, 259);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing_Form);
            this.Disposed += new System.EventHandler(this.OnDisposed_component);
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            this.VisibleChanged += new System.EventHandler(this.SplashScreen_VisibleChanged);

		}
		#endregion

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            // Starts invisible so that the timer can raise the opacity from 0 on each 100 ms tick.
            this.Opacity = 0;
            timer_fade.Interval = 100;
            timer_fade.Start();
        }

        private void timer_fade_Tick(object sender, EventArgs e)
        {
            if (this.Opacity != 1)
            {
                // Each tick adds 0.1, so the fade needs about ten ticks, roughly one second.
                this.Opacity += .1;
                if (this.Opacity == 1)
                {
                    timer_fade.Stop();
                    // This is the only place the flag is set, and nothing resets it.
                    this._vis = true;
                }
            }

            // Runs on every tick, including after the fade has finished, and processes pending
            // window messages.
            Application.DoEvents();
        }

		public bool IsFadeFinished
		{
			get
			{
				return _vis;
			}
		}

        private void SplashScreen_VisibleChanged(object sender, System.EventArgs e)
        {
            if (TachoPlus.Properties.FleetProperties.SilentMode)
                this.Visible = false;
        }

        #region MEMBERS

        private void SubscribeExceptionHandler() 
        {
            _exceptionHandler = new System.Threading.ThreadExceptionEventHandler(
                OnThreadException);
            Application.ThreadException += _exceptionHandler;
        }

        private void UnsubscribeExceptionHandler() 
        {
            Application.ThreadException -= _exceptionHandler;
        }

        private void OnThreadException(object sender, 
            System.Threading.ThreadExceptionEventArgs args) 
        {
            // Any exception raised on the UI thread while this form is subscribed closes the
            // splash.
            this.Close();
        }

        #endregion

        #region EVENT HANDLERS

        private void OnDisposed_component(object sender, System.EventArgs e) 
        {
            // Unsubscribing in both Closing and Disposed is harmless, because removing a handler
            // that is no longer attached does nothing.
            UnsubscribeExceptionHandler();
        }

        private void OnClosing_Form(object sender, System.ComponentModel.CancelEventArgs e) 
        {
            UnsubscribeExceptionHandler();
        }

        #endregion
    }

}
