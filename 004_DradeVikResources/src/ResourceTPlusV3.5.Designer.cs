namespace DradeVik.Resources {
    public partial class ResourceTPlusV3 {

        public static System.Drawing.Bitmap hand_unten_rot_48 {
            get {
                object obj = ResourceManager.GetObject("hand_unten_rot_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hand_unten_rot_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("hand_unten_rot_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hand_unten_rot_48_2x {
            get {
                object obj = ResourceManager.GetObject("hand_unten_rot_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hand_unten_rot_48_3x {
            get {
                object obj = ResourceManager.GetObject("hand_unten_rot_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hand_unten_rot_48_4x {
            get {
                object obj = ResourceManager.GetObject("hand_unten_rot_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hinzufuegen_16 {
            get {
                object obj = ResourceManager.GetObject("hinzufuegen_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hinzufuegen_16_2x {
            get {
                object obj = ResourceManager.GetObject("hinzufuegen_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hinzufuegen_20 {
            get {
                object obj = ResourceManager.GetObject("hinzufuegen_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hinzufuegen_20_2x {
            get {
                object obj = ResourceManager.GetObject("hinzufuegen_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hinzufuegen_32 {
            get {
                object obj = ResourceManager.GetObject("hinzufuegen_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap hinzufuegen_32_2x {
            get {
                object obj = ResourceManager.GetObject("hinzufuegen_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap info_20 {
            get {
                object obj = ResourceManager.GetObject("info_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap info_20_2x {
            get {
                object obj = ResourceManager.GetObject("info_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_14 {
            get {
                object obj = ResourceManager.GetObject("kalender_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_14_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_14_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_16 {
            get {
                object obj = ResourceManager.GetObject("kalender_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_16_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_20 {
            get {
                object obj = ResourceManager.GetObject("kalender_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_20_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_32 {
            get {
                object obj = ResourceManager.GetObject("kalender_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_32_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_48 {
            get {
                object obj = ResourceManager.GetObject("kalender_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("kalender_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_48_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_48_3x {
            get {
                object obj = ResourceManager.GetObject("kalender_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_48_4x {
            get {
                object obj = ResourceManager.GetObject("kalender_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_16 {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_16_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_20 {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_20_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_32 {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_32_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_48 {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_48_2x {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_48_3x {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kalender_haken_48_4x {
            get {
                object obj = ResourceManager.GetObject("kalender_haken_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_20 {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_20_2x {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_48 {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_48_2x {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_48_3x {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_48_4x {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_deaktiviert_20 {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_deaktiviert_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_deaktiviert_20_2x {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_deaktiviert_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_deaktiviert_mono_20 {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_deaktiviert_mono_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_fahrer_deaktiviert_mono_20_2x {
            get {
                object obj = ResourceManager.GetObject("karte_fahrer_deaktiviert_mono_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_20 {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_20_2x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_30 {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_48 {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_48_2x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_48_3x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_48_4x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_20 {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_20_2x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_48 {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_48_2x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_48_3x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_48_4x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_mono_20 {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_mono_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap karte_unternehmen_deaktiviert_mono_20_2x {
            get {
                object obj = ResourceManager.GetObject("karte_unternehmen_deaktiviert_mono_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kennzeichen_14 {
            get {
                object obj = ResourceManager.GetObject("kennzeichen_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kennzeichen_14_2x {
            get {
                object obj = ResourceManager.GetObject("kennzeichen_14_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap km_kontrolle_20 {
            get {
                object obj = ResourceManager.GetObject("km_kontrolle_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap km_kontrolle_20_2x {
            get {
                object obj = ResourceManager.GetObject("km_kontrolle_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kompensation_arbeitszeit_48 {
            get {
                object obj = ResourceManager.GetObject("kompensation_arbeitszeit_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kompensation_arbeitszeit_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("kompensation_arbeitszeit_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kompensation_arbeitszeit_48_2x {
            get {
                object obj = ResourceManager.GetObject("kompensation_arbeitszeit_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kompensation_arbeitszeit_48_3x {
            get {
                object obj = ResourceManager.GetObject("kompensation_arbeitszeit_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap kompensation_arbeitszeit_48_4x {
            get {
                object obj = ResourceManager.GetObject("kompensation_arbeitszeit_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap korrekturprotokoll_48 {
            get {
                object obj = ResourceManager.GetObject("korrekturprotokoll_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap korrekturprotokoll_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("korrekturprotokoll_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap korrekturprotokoll_48_2x {
            get {
                object obj = ResourceManager.GetObject("korrekturprotokoll_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap korrekturprotokoll_48_3x {
            get {
                object obj = ResourceManager.GetObject("korrekturprotokoll_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap korrekturprotokoll_48_4x {
            get {
                object obj = ResourceManager.GetObject("korrekturprotokoll_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap krank_48 {
            get {
                object obj = ResourceManager.GetObject("krank_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap krank_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("krank_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap krank_48_2x {
            get {
                object obj = ResourceManager.GetObject("krank_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap krank_48_3x {
            get {
                object obj = ResourceManager.GetObject("krank_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap krank_48_4x {
            get {
                object obj = ResourceManager.GetObject("krank_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap lastwagen_16 {
            get {
                object obj = ResourceManager.GetObject("lastwagen_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap lastwagen_16_2x {
            get {
                object obj = ResourceManager.GetObject("lastwagen_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap lastwagen_deaktiviert_16 {
            get {
                object obj = ResourceManager.GetObject("lastwagen_deaktiviert_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap lastwagen_deaktiviert_16_2x {
            get {
                object obj = ResourceManager.GetObject("lastwagen_deaktiviert_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_16 {
            get {
                object obj = ResourceManager.GetObject("loeschen_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_16_2x {
            get {
                object obj = ResourceManager.GetObject("loeschen_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_20 {
            get {
                object obj = ResourceManager.GetObject("loeschen_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_20_2x {
            get {
                object obj = ResourceManager.GetObject("loeschen_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_48 {
            get {
                object obj = ResourceManager.GetObject("loeschen_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("loeschen_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_48_2x {
            get {
                object obj = ResourceManager.GetObject("loeschen_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_48_3x {
            get {
                object obj = ResourceManager.GetObject("loeschen_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap loeschen_48_4x {
            get {
                object obj = ResourceManager.GetObject("loeschen_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap login_180 {
            get {
                object obj = ResourceManager.GetObject("login_180", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap login_180_2x {
            get {
                object obj = ResourceManager.GetObject("login_180_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap logout_180 {
            get {
                object obj = ResourceManager.GetObject("logout_180", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap logout_180_2x {
            get {
                object obj = ResourceManager.GetObject("logout_180_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulation_fahrerkarten_48 {
            get {
                object obj = ResourceManager.GetObject("manipulation_fahrerkarten_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulation_fahrerkarten_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("manipulation_fahrerkarten_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulation_fahrerkarten_48_2x {
            get {
                object obj = ResourceManager.GetObject("manipulation_fahrerkarten_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulation_fahrerkarten_48_3x {
            get {
                object obj = ResourceManager.GetObject("manipulation_fahrerkarten_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulation_fahrerkarten_48_4x {
            get {
                object obj = ResourceManager.GetObject("manipulation_fahrerkarten_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulationspruefung_48 {
            get {
                object obj = ResourceManager.GetObject("manipulationspruefung_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulationspruefung_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("manipulationspruefung_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulationspruefung_48_2x {
            get {
                object obj = ResourceManager.GetObject("manipulationspruefung_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulationspruefung_48_3x {
            get {
                object obj = ResourceManager.GetObject("manipulationspruefung_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap manipulationspruefung_48_4x {
            get {
                object obj = ResourceManager.GetObject("manipulationspruefung_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap marked_16 {
            get {
                object obj = ResourceManager.GetObject("marked_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap marked_16_2x {
            get {
                object obj = ResourceManager.GetObject("marked_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap maximize_20 {
            get {
                object obj = ResourceManager.GetObject("maximize_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap maximize_20_2x {
            get {
                object obj = ResourceManager.GetObject("maximize_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mehrfachaenderungen_48 {
            get {
                object obj = ResourceManager.GetObject("mehrfachaenderungen_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mehrfachaenderungen_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("mehrfachaenderungen_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mehrfachaenderungen_48_2x {
            get {
                object obj = ResourceManager.GetObject("mehrfachaenderungen_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mehrfachaenderungen_48_3x {
            get {
                object obj = ResourceManager.GetObject("mehrfachaenderungen_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap mehrfachaenderungen_48_4x {
            get {
                object obj = ResourceManager.GetObject("mehrfachaenderungen_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_14 {
            get {
                object obj = ResourceManager.GetObject("meldung_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_14_2x {
            get {
                object obj = ResourceManager.GetObject("meldung_14_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_16 {
            get {
                object obj = ResourceManager.GetObject("meldung_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_16_2x {
            get {
                object obj = ResourceManager.GetObject("meldung_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_20 {
            get {
                object obj = ResourceManager.GetObject("meldung_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_20_2x {
            get {
                object obj = ResourceManager.GetObject("meldung_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_48 {
            get {
                object obj = ResourceManager.GetObject("meldung_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("meldung_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_48_2x {
            get {
                object obj = ResourceManager.GetObject("meldung_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_48_3x {
            get {
                object obj = ResourceManager.GetObject("meldung_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_48_4x {
            get {
                object obj = ResourceManager.GetObject("meldung_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_rand_14 {
            get {
                object obj = ResourceManager.GetObject("meldung_rand_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap meldung_rand_16 {
            get {
                object obj = ResourceManager.GetObject("meldung_rand_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_ansicht_32 {
            get {
                object obj = ResourceManager.GetObject("menue_ansicht_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_ansicht_32_2x {
            get {
                object obj = ResourceManager.GetObject("menue_ansicht_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_minus_16 {
            get {
                object obj = ResourceManager.GetObject("menue_minus_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_minus_16_2x {
            get {
                object obj = ResourceManager.GetObject("menue_minus_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_links_16 {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_links_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_links_16_2x {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_links_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_links_grau_16 {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_links_grau_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_links_grau_16_2x {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_links_grau_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_rechts_16 {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_rechts_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_rechts_16_2x {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_rechts_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_rechts_grau_16 {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_rechts_grau_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_pfeil_rechts_grau_16_2x {
            get {
                object obj = ResourceManager.GetObject("menue_pfeil_rechts_grau_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_plus_16 {
            get {
                object obj = ResourceManager.GetObject("menue_plus_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap menue_plus_16_2x {
            get {
                object obj = ResourceManager.GetObject("menue_plus_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap minimize_20 {
            get {
                object obj = ResourceManager.GetObject("minimize_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap minimize_20_2x {
            get {
                object obj = ResourceManager.GetObject("minimize_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap module_48 {
            get {
                object obj = ResourceManager.GetObject("module_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap module_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("module_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap module_48_2x {
            get {
                object obj = ResourceManager.GetObject("module_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
