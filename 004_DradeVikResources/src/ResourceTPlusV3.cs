/*
 * Exposes each bitmap entry of a resource set as a read-only static property, so callers name an
 * icon in code instead of passing a string key. Every getter takes the same path: it hands a fixed
 * key and the class-wide resourceCulture to ResourceManager.GetObject, then casts the returned
 * object to System.Drawing.Bitmap. The entries come in families that share a base name and a size
 * number and differ only by a scale suffix. Every 48 family has _1_5x, _2x, _3x and _4x variants,
 * every other size has only _2x, and copy-solid16 has no variant. No getter chooses between
 * variants, and the getters share only ResourceManager and resourceCulture, so no call order is
 * needed.
 */
namespace DradeVik.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class ResourceTPlusV3 {
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap benutzer_kopieren_48 {
            // Read-only static getter with no backing field: each read runs a new lookup, and
            // nothing is cached in this class. Code that draws the icon repeatedly therefore
            // repeats the lookup on every read unless it keeps the returned Bitmap itself.
            get {
                // The key must match the .resx entry name exactly, and the match is case-sensitive
                // unless the manager's IgnoreCase is set. GetObject(name, culture) uses the
                // current UI culture when the culture argument is null. It then falls back through
                // parent cultures to the neutral resources, so a localized satellite entry with
                // this name takes precedence over the neutral one.
                object obj = ResourceManager.GetObject("benutzer_kopieren_48", resourceCulture);
                // An absent key makes GetObject return null, and the cast passes that null on to
                // the caller without an exception. If an entry with this name holds some other
                // type, such as an Icon or a byte array, the cast throws InvalidCastException here
                // instead.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap benutzer_kopieren_48_1_5x {
            get {
                // The _1_5x key sits between the base key and the _2x key in the scale series. If
                // this one entry is missing, the getter returns null; it never falls back to
                // benutzer_kopieren_48 or any other size.
                object obj = ResourceManager.GetObject("benutzer_kopieren_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap benutzer_kopieren_48_2x {
            get {
                // The _2x variant has its own independent entry. Nothing in this getter scales the
                // base bitmap, so the image returned is exactly what is stored under this key.
                object obj = ResourceManager.GetObject("benutzer_kopieren_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap benutzer_kopieren_48_3x {
            get {
                // The _3x key belongs to the same five-member family as the entries above. Adding
                // a variant at another scale means adding a .resx entry and a matching property;
                // this class has no lookup by scale factor.
                object obj = ResourceManager.GetObject("benutzer_kopieren_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap benutzer_kopieren_48_4x {
            get {
                // The _4x key is the largest variant in this family. Like every getter here, it
                // returns whatever the resource set holds under the name, whatever its pixel size.
                object obj = ResourceManager.GetObject("benutzer_kopieren_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap benutzer_neu_20 {
            get {
                // benutzer_neu has only a base entry and a _2x entry. A caller that needs a 1.5x,
                // 3x or 4x image from this family must choose one of these two, because no other
                // key exists for it.
                object obj = ResourceManager.GetObject("benutzer_neu_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap benutzer_neu_20_2x {
            get {
                // This key differs from the base key only by the _2x suffix. A rename in the .resx
                // file that drops the suffix makes this getter return null.
                object obj = ResourceManager.GetObject("benutzer_neu_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_100 {
            get {
                // Members are ordered by key as strings, not as numbers: "bereitschaft_100" comes
                // before "bereitschaft_12" because at the first differing character '0' sorts
                // below '2'. The size number in a name is text only and is never parsed by this
                // code.
                object obj = ResourceManager.GetObject("bereitschaft_100", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_100_2x {
            get {
                // This is the _2x entry of the 100 bereitschaft size. Like the other non-48 sizes,
                // it has no _1_5x, _3x or _4x sibling.
                object obj = ResourceManager.GetObject("bereitschaft_100_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_12 {
            get {
                // bereitschaft exists at five base sizes (12, 14, 20, 48 and 100), each with its
                // own key. This getter reads the 12 entry only and never picks another size.
                object obj = ResourceManager.GetObject("bereitschaft_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_12_2x {
            get {
                // The _2x entry for size 12 has a separate key. Changing the image under the base
                // key does not change what this getter returns.
                object obj = ResourceManager.GetObject("bereitschaft_12_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_14 {
            get {
                // The size-14 base entry sits between the 12 pair and the 20 pair in key order.
                object obj = ResourceManager.GetObject("bereitschaft_14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_14_2x {
            get {
                // The _2x variant for size 14 fails the same way as every getter: a missing entry
                // gives null, and an entry of the wrong type throws at the cast.
                object obj = ResourceManager.GetObject("bereitschaft_14_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_20 {
            get {
                // The size-20 base entry of bereitschaft is distinct from the size-20 entries of
                // benutzer_neu and datenbank. The key prefix alone keeps them apart.
                object obj = ResourceManager.GetObject("bereitschaft_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_20_2x {
            get {
                // The _2x variant of bereitschaft_20 has no _1_5x sibling. A 150 % scale must
                // therefore pick either this entry or the base entry.
                object obj = ResourceManager.GetObject("bereitschaft_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_48 {
            get {
                // bereitschaft_48 is the one bereitschaft size with a full scale series: base,
                // _1_5x, _2x, _3x and _4x.
                object obj = ResourceManager.GetObject("bereitschaft_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_48_1_5x {
            get {
                // "_1_5x" sorts before "_2x" because '1' is below '2'. That is why the 1.5x getter
                // appears ahead of the 2x getter in every 48 family.
                object obj = ResourceManager.GetObject("bereitschaft_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_48_2x {
            get {
                object obj = ResourceManager.GetObject("bereitschaft_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_48_3x {
            get {
                // The _3x key of bereitschaft_48 has no _3x counterpart at the other bereitschaft
                // sizes. A _3x lookup for those sizes has no key to use.
                object obj = ResourceManager.GetObject("bereitschaft_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bereitschaft_48_4x {
            get {
                // The _4x key completes the bereitschaft_48 series. It is the last of the sixteen
                // bereitschaft getters in key order.
                object obj = ResourceManager.GetObject("bereitschaft_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_30 {
            get {
                // bericht_30 has only a base entry and a _2x entry, and it is unrelated to the
                // bericht_*_48 families that follow. Its key is the plain prefix with the size
                // number appended.
                object obj = ResourceManager.GetObject("bericht_30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_30_2x {
            get {
                // The _2x variant of bericht_30 returns null if the entry is absent. Callers that
                // pass the result straight to a control should expect null in that case.
                object obj = ResourceManager.GetObject("bericht_30_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_busbetriebe_48 {
            get {
                // The first of seven bericht_*_48 families. Each family has the same five keys
                // (base, _1_5x, _2x, _3x, _4x), differing only in the middle word, here
                // busbetriebe.
                object obj = ResourceManager.GetObject("bericht_busbetriebe_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_busbetriebe_48_1_5x {
            get {
                // The _1_5x key for busbetriebe follows the same suffix rule as every other 48
                // family.
                object obj = ResourceManager.GetObject("bericht_busbetriebe_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_busbetriebe_48_2x {
            get {
                // The _2x entry for busbetriebe is looked up in resourceCulture's satellite first
                // when one exists.
                object obj = ResourceManager.GetObject("bericht_busbetriebe_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_busbetriebe_48_3x {
            get {
                // The _3x key is fixed in the string literal. Renaming the property does not
                // change which entry is read, but changing the literal does.
                object obj = ResourceManager.GetObject("bericht_busbetriebe_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_busbetriebe_48_4x {
            get {
                // The _4x key is the last busbetriebe variant. Key order puts bericht_experte
                // next, because 'b' sorts before 'e'.
                object obj = ResourceManager.GetObject("bericht_busbetriebe_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_experte_48 {
            get {
                // The base key of the experte family. Like the other bericht families, it gets no
                // shared helper, and each variant repeats the lookup-and-cast pair.
                object obj = ResourceManager.GetObject("bericht_experte_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_experte_48_1_5x {
            get {
                // The experte _1_5x entry is read independently of the base entry. Having one
                // variant present tells nothing about whether the others are.
                object obj = ResourceManager.GetObject("bericht_experte_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_experte_48_2x {
            get {
                // The experte _2x entry passes through the same cast: a non-Bitmap value under
                // this key throws InvalidCastException.
                object obj = ResourceManager.GetObject("bericht_experte_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_experte_48_3x {
            get {
                object obj = ResourceManager.GetObject("bericht_experte_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_experte_48_4x {
            get {
                // The experte _4x entry completes that family's series before gesetz begins.
                object obj = ResourceManager.GetObject("bericht_experte_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_gesetz_48 {
            get {
                // The gesetz family repeats the five-key pattern. Its base key is read with the
                // same resourceCulture as every other getter, so a culture change affects all
                // icons at once.
                object obj = ResourceManager.GetObject("bericht_gesetz_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_gesetz_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("bericht_gesetz_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_gesetz_48_2x {
            get {
                // The gesetz _2x entry gets no size check. A stored image of any dimensions is
                // returned as is.
                object obj = ResourceManager.GetObject("bericht_gesetz_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_gesetz_48_3x {
            get {
                object obj = ResourceManager.GetObject("bericht_gesetz_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_gesetz_48_4x {
            get {
                object obj = ResourceManager.GetObject("bericht_gesetz_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_kunde_48 {
            get {
                // The kunde family's base key. It sorts after gesetz and before stammdaten purely
                // by string comparison.
                object obj = ResourceManager.GetObject("bericht_kunde_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_kunde_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("bericht_kunde_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_kunde_48_2x {
            get {
                // The kunde _2x entry fails silently with null if the name is misspelt in the
                // .resx file, so a typo there shows up only at run time.
                object obj = ResourceManager.GetObject("bericht_kunde_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_kunde_48_3x {
            get {
                object obj = ResourceManager.GetObject("bericht_kunde_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_kunde_48_4x {
            get {
                object obj = ResourceManager.GetObject("bericht_kunde_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_stammdaten_48 {
            get {
                // The stammdaten family base key. It is one of the five bericht families that come
                // after kunde.
                object obj = ResourceManager.GetObject("bericht_stammdaten_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_stammdaten_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("bericht_stammdaten_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_stammdaten_48_2x {
            get {
                // The stammdaten _2x lookup and cast are the same two steps as in every getter,
                // with only the literal changed.
                object obj = ResourceManager.GetObject("bericht_stammdaten_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_stammdaten_48_3x {
            get {
                object obj = ResourceManager.GetObject("bericht_stammdaten_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_stammdaten_48_4x {
            get {
                object obj = ResourceManager.GetObject("bericht_stammdaten_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_statistik_48 {
            get {
                // The statistik family base key. It follows stammdaten because at the second
                // letter 'a' sorts before 't'.
                object obj = ResourceManager.GetObject("bericht_statistik_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_statistik_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("bericht_statistik_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_statistik_48_2x {
            get {
                object obj = ResourceManager.GetObject("bericht_statistik_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_statistik_48_3x {
            get {
                // The statistik _3x variant has its own entry. Replacing the base image does not
                // update it.
                object obj = ResourceManager.GetObject("bericht_statistik_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_statistik_48_4x {
            get {
                object obj = ResourceManager.GetObject("bericht_statistik_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_zeitwirtschaft_48 {
            get {
                // The zeitwirtschaft family base key is the last bericht_*_48 family in key order.
                object obj = ResourceManager.GetObject("bericht_zeitwirtschaft_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_zeitwirtschaft_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("bericht_zeitwirtschaft_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_zeitwirtschaft_48_2x {
            get {
                object obj = ResourceManager.GetObject("bericht_zeitwirtschaft_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_zeitwirtschaft_48_3x {
            get {
                object obj = ResourceManager.GetObject("bericht_zeitwirtschaft_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bericht_zeitwirtschaft_48_4x {
            get {
                // The zeitwirtschaft _4x key closes the bericht_ block. The berichte_ entries come
                // next because '_' (0x5F) sorts below 'e' (0x65).
                object obj = ResourceManager.GetObject("bericht_zeitwirtschaft_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap berichte_180 {
            get {
                // berichte_180 is a different family from bericht_*, separated only by the
                // trailing e. It has just a base entry and a _2x entry.
                object obj = ResourceManager.GetObject("berichte_180", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap berichte_180_2x {
            get {
                // The _2x variant of berichte_180 has no _1_5x, _3x or _4x sibling.
                object obj = ResourceManager.GetObject("berichte_180_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap berichte_48 {
            get {
                // berichte_48 has the full five-key series, unlike berichte_180. Each size number
                // under a shared prefix is a separate family with its own set of variants.
                object obj = ResourceManager.GetObject("berichte_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap berichte_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("berichte_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap berichte_48_2x {
            get {
                object obj = ResourceManager.GetObject("berichte_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap berichte_48_3x {
            get {
                object obj = ResourceManager.GetObject("berichte_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap berichte_48_4x {
            get {
                // The berichte_48 _4x key is the largest berichte variant.
                object obj = ResourceManager.GetObject("berichte_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap buchungskorrekturen_48 {
            get {
                // The buchungskorrekturen family base key, with the usual 48 series of five keys.
                object obj = ResourceManager.GetObject("buchungskorrekturen_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap buchungskorrekturen_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("buchungskorrekturen_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap buchungskorrekturen_48_2x {
            get {
                object obj = ResourceManager.GetObject("buchungskorrekturen_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap buchungskorrekturen_48_3x {
            get {
                object obj = ResourceManager.GetObject("buchungskorrekturen_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap buchungskorrekturen_48_4x {
            get {
                // The buchungskorrekturen _4x key; bueroklammer follows in key order because "buc"
                // sorts before "bue".
                object obj = ResourceManager.GetObject("buchungskorrekturen_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bueroklammer_16 {
            get {
                // bueroklammer exists only at size 16, as a base entry and a _2x entry.
                object obj = ResourceManager.GetObject("bueroklammer_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap bueroklammer_16_2x {
            get {
                // The bueroklammer _2x entry; an absent entry gives null, not an exception.
                object obj = ResourceManager.GetObject("bueroklammer_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap busmodul_48 {
            get {
                // The busmodul family base key, with the full 48 series of five variants.
                object obj = ResourceManager.GetObject("busmodul_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap busmodul_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("busmodul_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap busmodul_48_2x {
            get {
                object obj = ResourceManager.GetObject("busmodul_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap busmodul_48_3x {
            get {
                object obj = ResourceManager.GetObject("busmodul_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap busmodul_48_4x {
            get {
                // The busmodul _4x key, the last entry under the "bu" prefix.
                object obj = ResourceManager.GetObject("busmodul_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap cf_48 {
            get {
                // The key is the literal "cf_48", identical to the property name like every key
                // except copy-solid16.
                object obj = ResourceManager.GetObject("cf_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap cf_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("cf_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap cf_48_2x {
            get {
                object obj = ResourceManager.GetObject("cf_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap cf_48_3x {
            get {
                object obj = ResourceManager.GetObject("cf_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap cf_48_4x {
            get {
                // The _4x variant of cf_48 completes that series. The download_cf_48 family
                // further down is a separate set of entries.
                object obj = ResourceManager.GetObject("cf_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap chart_curve_16 {
            get {
                // chart_curve exists only at size 16, with a base entry and a _2x entry.
                object obj = ResourceManager.GetObject("chart_curve_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap chart_curve_16_2x {
            get {
                // The _2x entry of chart_curve_16 returns whatever the stored entry is, and the
                // cast rejects any non-Bitmap value.
                object obj = ResourceManager.GetObject("chart_curve_16_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap copy_solid16 {
            // The property name differs from its key because a hyphen cannot appear in a C#
            // identifier. Searching the code for the property name will not find the resource
            // name.
            get {
                // The key keeps the hyphen and has no separator before the size. This entry has no
                // _2x or other scale variant, so the same image serves every display scale.
                object obj = ResourceManager.GetObject("copy-solid16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_48 {
            get {
                // The csv_export base key starts the full 48 series. The csv_export_*_20 entries
                // further down are separate families.
                object obj = ResourceManager.GetObject("csv_export_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("csv_export_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_48_2x {
            get {
                object obj = ResourceManager.GetObject("csv_export_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_48_3x {
            get {
                object obj = ResourceManager.GetObject("csv_export_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_48_4x {
            get {
                // csv_export_48_4x sorts before the geschwindigkeit entries because '4' sorts
                // below 'g'.
                object obj = ResourceManager.GetObject("csv_export_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_geschwindigkeit_20 {
            get {
                // csv_export_geschwindigkeit exists only at size 20, as a base entry and a _2x
                // entry.
                object obj = ResourceManager.GetObject("csv_export_geschwindigkeit_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_geschwindigkeit_20_2x {
            get {
                // The _2x variant of csv_export_geschwindigkeit_20 returns null when the entry is
                // absent, like every getter.
                object obj = ResourceManager.GetObject("csv_export_geschwindigkeit_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_uebertretungen_20 {
            get {
                // csv_export_uebertretungen is the second size-20 export family, again with only
                // base and _2x keys.
                object obj = ResourceManager.GetObject("csv_export_uebertretungen_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap csv_export_uebertretungen_20_2x {
            get {
                // The uebertretungen _2x entry ends the csv_export block.
                object obj = ResourceManager.GetObject("csv_export_uebertretungen_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap dashboard_180 {
            get {
                // dashboard exists only at size 180, with base and _2x keys, like berichte_180 and
                // download_cf_180.
                object obj = ResourceManager.GetObject("dashboard_180", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap dashboard_180_2x {
            get {
                // The dashboard _2x entry has no finer scale steps, so a caller at 1.5x must
                // choose between this and the base entry.
                object obj = ResourceManager.GetObject("dashboard_180_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_ende_12 {
            get {
                // daten_ende has a plain and a weiss variant at size 12, each with base and _2x
                // keys. This getter reads the plain base entry only.
                object obj = ResourceManager.GetObject("daten_ende_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_ende_12_2x {
            get {
                object obj = ResourceManager.GetObject("daten_ende_12_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_ende_weiss_12 {
            get {
                // The weiss key inserts a word before the size rather than adding a suffix. It is
                // therefore its own family, not a scale variant of daten_ende_12.
                object obj = ResourceManager.GetObject("daten_ende_weiss_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_ende_weiss_12_2x {
            get {
                // The _2x variant of the weiss daten_ende entry. Both of its parts (weiss and _2x)
                // must be present in the key for the lookup to succeed.
                object obj = ResourceManager.GetObject("daten_ende_weiss_12_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_start_12 {
            get {
                // daten_start mirrors daten_ende with the same four keys. Each getter reads
                // exactly one of them.
                object obj = ResourceManager.GetObject("daten_start_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_start_12_2x {
            get {
                object obj = ResourceManager.GetObject("daten_start_12_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_start_weiss_12 {
            get {
                // The weiss variant of daten_start, base size 12; a separate entry from
                // daten_start_12.
                object obj = ResourceManager.GetObject("daten_start_weiss_12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap daten_start_weiss_12_2x {
            get {
                // The daten_start weiss _2x key is the last daten_ entry. datenbank follows
                // because '_' sorts below 'b'.
                object obj = ResourceManager.GetObject("daten_start_weiss_12_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_20 {
            get {
                // datenbank exists at size 20 with only base and _2x keys, and at size 48 with the
                // full five-key series.
                object obj = ResourceManager.GetObject("datenbank_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_20_2x {
            get {
                object obj = ResourceManager.GetObject("datenbank_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_48 {
            get {
                // The datenbank_48 base key starts the five-variant series for that size.
                object obj = ResourceManager.GetObject("datenbank_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("datenbank_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_48_2x {
            get {
                object obj = ResourceManager.GetObject("datenbank_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_48_3x {
            get {
                object obj = ResourceManager.GetObject("datenbank_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_48_4x {
            get {
                // The datenbank_48 _4x key; the datenbank_lokal entries follow because '4' sorts
                // below 'l'.
                object obj = ResourceManager.GetObject("datenbank_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_20 {
            get {
                // datenbank_lokal exists at sizes 20, 32 and 48. Only the 48 size has the _1_5x,
                // _3x and _4x variants.
                object obj = ResourceManager.GetObject("datenbank_lokal_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_20_2x {
            get {
                object obj = ResourceManager.GetObject("datenbank_lokal_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_32 {
            get {
                // The size-32 datenbank_lokal entry is the only 32 entry in the whole class, with
                // a single _2x sibling.
                object obj = ResourceManager.GetObject("datenbank_lokal_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_32_2x {
            get {
                // The _2x variant for datenbank_lokal_32; a missing entry gives null here and does
                // not fall back to the base entry.
                object obj = ResourceManager.GetObject("datenbank_lokal_32_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_48 {
            get {
                // The datenbank_lokal_48 base key, with the full scale series following.
                object obj = ResourceManager.GetObject("datenbank_lokal_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("datenbank_lokal_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_48_2x {
            get {
                object obj = ResourceManager.GetObject("datenbank_lokal_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_48_3x {
            get {
                object obj = ResourceManager.GetObject("datenbank_lokal_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_lokal_48_4x {
            get {
                // The _4x key ends datenbank_lokal, and the size-20 sichern and wiederherstellen
                // families follow.
                object obj = ResourceManager.GetObject("datenbank_lokal_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_sichern_20 {
            get {
                // datenbank_sichern has only base and _2x keys at size 20.
                object obj = ResourceManager.GetObject("datenbank_sichern_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_sichern_20_2x {
            get {
                object obj = ResourceManager.GetObject("datenbank_sichern_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_wiederherstellen_20 {
            get {
                // datenbank_wiederherstellen likewise has only base and _2x keys at size 20. Its
                // key is the longest datenbank prefix.
                object obj = ResourceManager.GetObject("datenbank_wiederherstellen_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap datenbank_wiederherstellen_20_2x {
            get {
                // The _2x variant of wiederherstellen; the cast rejects a non-Bitmap entry with
                // InvalidCastException.
                object obj = ResourceManager.GetObject("datenbank_wiederherstellen_20_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_originaldaten_48 {
            get {
                // The first of four detail_*_48 families, each with the five-key 48 series.
                // originaldaten sorts first because 'o' is below 't' and 'w'.
                object obj = ResourceManager.GetObject("detail_originaldaten_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_originaldaten_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("detail_originaldaten_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_originaldaten_48_2x {
            get {
                object obj = ResourceManager.GetObject("detail_originaldaten_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_originaldaten_48_3x {
            get {
                object obj = ResourceManager.GetObject("detail_originaldaten_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_originaldaten_48_4x {
            get {
                // The originaldaten _4x key closes that family.
                object obj = ResourceManager.GetObject("detail_originaldaten_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_tag_48 {
            get {
                // The detail_tag family base key, read like every other key with the shared
                // resourceCulture.
                object obj = ResourceManager.GetObject("detail_tag_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_tag_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("detail_tag_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_tag_48_2x {
            get {
                object obj = ResourceManager.GetObject("detail_tag_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_tag_48_3x {
            get {
                object obj = ResourceManager.GetObject("detail_tag_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_tag_48_4x {
            get {
                // The detail_tag _4x key; detail_woche follows because 't' sorts below 'w'.
                object obj = ResourceManager.GetObject("detail_tag_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_48 {
            get {
                // detail_woche is a separate family from detail_woche_tag. The longer key is not a
                // variant of this one.
                object obj = ResourceManager.GetObject("detail_woche_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("detail_woche_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_48_2x {
            get {
                object obj = ResourceManager.GetObject("detail_woche_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_48_3x {
            get {
                object obj = ResourceManager.GetObject("detail_woche_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_48_4x {
            get {
                // The detail_woche _4x key sorts before detail_woche_tag_48 because '4' is below
                // 't'.
                object obj = ResourceManager.GetObject("detail_woche_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_tag_48 {
            get {
                // The detail_woche_tag family has its own five keys. A lookup never reaches
                // detail_woche or detail_tag entries, even though the names overlap.
                object obj = ResourceManager.GetObject("detail_woche_tag_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_tag_48_1_5x {
            get {
                object obj = ResourceManager.GetObject("detail_woche_tag_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_tag_48_2x {
            get {
                object obj = ResourceManager.GetObject("detail_woche_tag_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_tag_48_3x {
            get {
                object obj = ResourceManager.GetObject("detail_woche_tag_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap detail_woche_tag_48_4x {
            get {
                // The detail_woche_tag _4x key ends the detail_ block.
                object obj = ResourceManager.GetObject("detail_woche_tag_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_24 {
            get {
                // download_24 is the only size-24 family, with base and _2x keys only.
                object obj = ResourceManager.GetObject("download_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_24_2x {
            get {
                // The _2x variant of download_24 returns the entry as stored, with no resizing.
                object obj = ResourceManager.GetObject("download_24_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_cf_180 {
            get {
                // download_cf exists at size 180 with base and _2x keys, and at size 48 with the
                // full series. "180" sorts before "48" as text, so it comes first.
                object obj = ResourceManager.GetObject("download_cf_180", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_cf_180_2x {
            get {
                // The _2x variant of download_cf_180 has no _1_5x, _3x or _4x sibling, unlike
                // download_cf_48.
                object obj = ResourceManager.GetObject("download_cf_180_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_cf_48 {
            get {
                // The download_cf_48 base key starts the last five-key family in the class.
                object obj = ResourceManager.GetObject("download_cf_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_cf_48_1_5x {
            get {
                // The download_cf_48 _1_5x entry is independent of the 180 entries, which share
                // only the prefix.
                object obj = ResourceManager.GetObject("download_cf_48_1_5x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_cf_48_2x {
            get {
                object obj = ResourceManager.GetObject("download_cf_48_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_cf_48_3x {
            get {
                object obj = ResourceManager.GetObject("download_cf_48_3x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_cf_48_4x {
            get {
                // The last getter in the class. It follows the same two steps as all the others:
                // GetObject with the literal key and resourceCulture, then a cast that passes null
                // on and throws InvalidCastException on any non-Bitmap value.
                object obj = ResourceManager.GetObject("download_cf_48_4x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
