namespace DradeVik.Resources {
    public partial class ResourceTPlusV3 {
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrer_link_deaktiviert_mono_20 {
            get {
                object obj = ResourceManager.GetObject("fahrer_link_deaktiviert_mono_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrer_link_deaktiviert_mono_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrer_link_deaktiviert_mono_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrer_mono_20 {
            get {
                object obj = ResourceManager.GetObject("fahrer_mono_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrer_mono_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrer_mono_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrer_neu_20 {
            get {
                object obj = ResourceManager.GetObject("fahrer_neu_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrer_neu_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrer_neu_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrerdaten_verifizieren_48 {
            get {
                object obj = ResourceManager.GetObject("fahrerdaten_verifizieren_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrerdaten_verifizieren_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fahrerdaten_verifizieren_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrerdaten_verifizieren_48_2x {
            get {
                object obj = ResourceManager.GetObject("fahrerdaten_verifizieren_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrerdaten_verifizieren_48_3x {
            get {
                object obj = ResourceManager.GetObject("fahrerdaten_verifizieren_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrerdaten_verifizieren_48_4x {
            get {
                object obj = ResourceManager.GetObject("fahrerdaten_verifizieren_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_100 {
            get {
                object obj = ResourceManager.GetObject("fahrt_100", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_100_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_100_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_12 {
            get {
                object obj = ResourceManager.GetObject("fahrt_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_12_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_12_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_14 {
            get {
                object obj = ResourceManager.GetObject("fahrt_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_14_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_14_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_16 {
            get {
                object obj = ResourceManager.GetObject("fahrt_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_16_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_16x16_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_16x16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_20 {
            get {
                object obj = ResourceManager.GetObject("fahrt_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_24 {
            get {
                object obj = ResourceManager.GetObject("fahrt_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_24_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_24_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_32 {
            get {
                object obj = ResourceManager.GetObject("fahrt_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_32_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_48 {
            get {
                object obj = ResourceManager.GetObject("fahrt_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fahrt_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_48_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_48_3x {
            get {
                object obj = ResourceManager.GetObject("fahrt_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_48_4x {
            get {
                object obj = ResourceManager.GetObject("fahrt_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_gefahren_16 {
            get {
                object obj = ResourceManager.GetObject("fahrt_gefahren_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_gefahren_16_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_gefahren_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_gefahren_nein_16 {
            get {
                object obj = ResourceManager.GetObject("fahrt_gefahren_nein_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrt_gefahren_nein_16_2x {
            get {
                object obj = ResourceManager.GetObject("fahrt_gefahren_nein_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_14 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_14_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_14_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_16 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_16_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_32 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_32_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_48 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_48_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_48_3x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_48_4x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_14 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_14_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_14_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_16 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_16_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_48 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_48_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_48_3x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_deaktiviert_48_4x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_deaktiviert_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_durchgestrichen_32 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_durchgestrichen_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_durchgestrichen_32_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_durchgestrichen_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_einlesen_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_einlesen_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_einlesen_20_1_5x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_einlesen_20_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_einlesen_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_einlesen_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_einlesen_20_3x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_einlesen_20_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_einlesen_20_4x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_einlesen_20_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_hinzufuegen_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_hinzufuegen_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_hinzufuegen_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_hinzufuegen_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_hinzufuegen_48 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_hinzufuegen_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_hinzufuegen_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_hinzufuegen_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_hinzufuegen_48_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_hinzufuegen_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_hinzufuegen_48_3x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_hinzufuegen_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_hinzufuegen_48_4x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_hinzufuegen_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_link_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_link_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_link_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_link_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_link_deaktiviert_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_link_deaktiviert_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_link_deaktiviert_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_link_deaktiviert_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_mono_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_mono_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_mono_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_mono_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_neu_20 {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_neu_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fahrzeug_neu_20_2x {
            get {
                object obj = ResourceManager.GetObject("fahrzeug_neu_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_exportieren_48 {
            get {
                object obj = ResourceManager.GetObject("fall_exportieren_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_exportieren_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fall_exportieren_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_exportieren_48_2x {
            get {
                object obj = ResourceManager.GetObject("fall_exportieren_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_exportieren_48_3x {
            get {
                object obj = ResourceManager.GetObject("fall_exportieren_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_exportieren_48_4x {
            get {
                object obj = ResourceManager.GetObject("fall_exportieren_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_importieren_48 {
            get {
                object obj = ResourceManager.GetObject("fall_importieren_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_importieren_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fall_importieren_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_importieren_48_2x {
            get {
                object obj = ResourceManager.GetObject("fall_importieren_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_importieren_48_3x {
            get {
                object obj = ResourceManager.GetObject("fall_importieren_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fall_importieren_48_4x {
            get {
                object obj = ResourceManager.GetObject("fall_importieren_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_bunt_48 {
            get {
                object obj = ResourceManager.GetObject("farbe_bunt_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_bunt_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("farbe_bunt_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_bunt_48_2x {
            get {
                object obj = ResourceManager.GetObject("farbe_bunt_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_bunt_48_3x {
            get {
                object obj = ResourceManager.GetObject("farbe_bunt_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_bunt_48_4x {
            get {
                object obj = ResourceManager.GetObject("farbe_bunt_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_sw_48 {
            get {
                object obj = ResourceManager.GetObject("farbe_sw_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_sw_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("farbe_sw_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_sw_48_2x {
            get {
                object obj = ResourceManager.GetObject("farbe_sw_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_sw_48_3x {
            get {
                object obj = ResourceManager.GetObject("farbe_sw_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap farbe_sw_48_4x {
            get {
                object obj = ResourceManager.GetObject("farbe_sw_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_20 {
            get {
                object obj = ResourceManager.GetObject("fehler_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_20_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_download_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_download_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_download_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_download_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_download_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_download_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_download_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_download_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_download_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_download_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_zeit_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_zeit_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_zeit_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_zeit_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_zeit_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_zeit_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_zeit_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_zeit_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrer_zeit_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrer_zeit_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_ungueltig_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_ungueltig_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_ungueltig_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_ungueltig_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_ungueltig_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_ungueltig_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_ungueltig_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_ungueltig_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrerkarte_ungueltig_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrerkarte_ungueltig_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrt_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrt_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrt_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrt_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrt_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrt_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrt_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrt_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_fahrt_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_fahrt_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_geschwindigkeit_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_geschwindigkeit_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_geschwindigkeit_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_geschwindigkeit_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_geschwindigkeit_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_geschwindigkeit_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_geschwindigkeit_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_geschwindigkeit_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_geschwindigkeit_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_geschwindigkeit_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_hardwaremanipulation_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_hardwaremanipulation_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_hardwaremanipulation_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("fehler_hardwaremanipulation_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_hardwaremanipulation_48_2x {
            get {
                object obj = ResourceManager.GetObject("fehler_hardwaremanipulation_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_hardwaremanipulation_48_3x {
            get {
                object obj = ResourceManager.GetObject("fehler_hardwaremanipulation_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_hardwaremanipulation_48_4x {
            get {
                object obj = ResourceManager.GetObject("fehler_hardwaremanipulation_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ein typisierter Ressourcen-Bitmap-Bezeichner.
        /// </summary>
        public static System.Drawing.Bitmap fehler_magnet_48 {
            get {
                object obj = ResourceManager.GetObject("fehler_magnet_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
