namespace DradeVik.Tplus.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("DradeVik.Tplus.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DefaultConfig
        {
            get { return ResourceManager.GetString("DefaultConfig", resourceCulture); }
        }

        internal static System.Drawing.Bitmap TachoPlus_Logo2_OhneSchriftpng_GrauDunkel
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TachoPlus_Logo2_OhneSchriftpng_GrauDunkel", resourceCulture); }
        }

        internal static System.Drawing.Bitmap TachoPolice_logo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("TachoPolice_logo", resourceCulture); }
        }
    }
}
