namespace TachoPlus.SharedControls
{
    /// <summary>
    /// The images of the shared controls library (resource base TachoPlus.SharedControls.Properties.Resources),
    /// in the form the resource designer writes; only the entries the code uses. Not in a namespace
    /// TachoPlus.SharedControls.Properties: that would hide TachoPlus.Properties (MainProperties) from the
    /// shared controls, which name it as Properties.MainProperties.
    /// </summary>
    internal class SharedControlsResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SharedControlsResources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TachoPlus.SharedControls.Properties.Resources", typeof(SharedControlsResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap UAC1_25x25 {
            get {
                object obj = ResourceManager.GetObject("UAC1_25x25", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
