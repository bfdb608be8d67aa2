/*
 * Builds lists of selectable law sets for infringement evaluation, each pairing a Laws value with
 * a display name and a locked flag. GetLawSelections assembles the desktop list from the build
 * flag, licence flags, a program option and the all argument, adding entries in a fixed order.
 * GetLawSelectionsForWeb builds a similar list from two caller flags and returns it sorted by
 * numeric law id. GetLawText and LawSelectionsAll both go through the full list built with all set
 * to true, so any entry added or removed there changes what they can find.
 */
#region

using System.Collections.Generic;
using System.Linq;

using TachoPlus.Licensing;

using GaltaFen.DataContract.Infringements;

using CommonProperties = DradeVik.Tplus.CommonProperties;
using CompilationFlags = DradeVik.Tplus.CompilationFlags;
using TextResources = DradeVik.Resources.TextResources;

#endregion

namespace TachoPlus.Infringements
{
    /// <summary>
    /// Immutable after construction; sorting and display both use Name, which already carries the
    /// locked marking.
    /// </summary>
    public class LawSelection : System.IComparable
    {
        #region properties

        public Laws Law { get; private set; }
        /// <summary>
        /// Set once by the constructor; the two-argument constructor always passes false.
        /// </summary>
        public bool Locked { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Reads the enum's numeric value through an int cast; GetLawSelectionsForWeb sorts on this
        /// id.
        /// </summary>
        public long Id
        {
            get { return (int)Law; }
        }

        #endregion

        #region constructor

        public LawSelection (Laws law, string name)
            : this(law, name, false)
        {

        }
        public LawSelection (Laws law, string name, bool locked)
        {
            Law = law;
            Name = name;
            Locked = locked;
            // Locked entries are marked only by wrapping the display name, so the parentheses show
            // up through ToString, sorting and GetLawText.
            if (Locked)
            {
                Name = "( " + Name + " )";                
            }            
        }

        #endregion

        /// <summary>
        /// Ordering uses Name, including the added parentheses of locked entries, not Id.
        /// </summary>
        public int CompareTo(object other)
        {
            LawSelection o = other as LawSelection;
            return Name.CompareTo(o.Name);      
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Same as passing all as false, so only entries available under the current build and
        /// licence are returned, none of them locked.
        /// </summary>
        public static List<LawSelection> GetLawSelections(CommonProperties.CommonSettings gSettings)
        {
            return GetLawSelections(false, gSettings);
        }


        /// <summary>
        /// With all true, entries that are otherwise withheld are added as locked instead of being
        /// left out, plus a locked Laws.None entry at the end. Example with no build or licence
        /// flags and the extended-work option off: all false yields six entries (EU_561_2006,
        /// EU_561_2006_NO_ArbZG, ArbZG_DE, AETR_2010, FPVOiVEU561_DE, EU_3820_85); all true yields
        /// sixteen.
        /// </summary>
        public static List<LawSelection> GetLawSelections(bool all, CommonProperties.CommonSettings gSettings)
        {
            List<LawSelection> list = new List<LawSelection>();
            // In the IsObrebex build the Swiss and Liechtenstein sets are offered unlocked.
            // Otherwise they appear only when all is true, and then only CH_ARV_2011 and CH_ARV_2
            // are marked locked.
            if (CompilationFlags.IsObrebex)
            {
                list.Add(new LawSelection(Laws.CH_ARV1_2011, InfractionTexts.LawText(Laws.CH_ARV1_2011, gSettings)));
                list.Add(new LawSelection(Laws.CH_ARV2_98, InfractionTexts.LawText(Laws.CH_ARV2_98, gSettings)));
                list.Add(new LawSelection(Laws.CH_ARV2_98_100pTaxi, InfractionTexts.LawText(Laws.CH_ARV2_98_100pTaxi, gSettings)));
                list.Add(new LawSelection(Laws.LI_ARV_2011, InfractionTexts.LawText(Laws.LI_ARV_2011, gSettings)));
                list.Add(new LawSelection(Laws.LI_AETR, InfractionTexts.LawText(Laws.LI_AETR, gSettings)));
            }
            else if (all)
            {
                list.Add(new LawSelection(Laws.CH_ARV1_2011, InfractionTexts.LawText(Laws.CH_ARV1_2011, gSettings), true));
                list.Add(new LawSelection(Laws.CH_ARV2_98, InfractionTexts.LawText(Laws.CH_ARV2_98, gSettings), true));
                list.Add(new LawSelection(Laws.CH_ARV2_98_100pTaxi, InfractionTexts.LawText(Laws.CH_ARV2_98_100pTaxi, gSettings)));
                list.Add(new LawSelection(Laws.LI_ARV_2011, InfractionTexts.LawText(Laws.LI_ARV_2011, gSettings)));
                list.Add(new LawSelection(Laws.LI_AETR, InfractionTexts.LawText(Laws.LI_AETR, gSettings)));
            }

            // These two entries are added in every configuration.
            list.Add(new LawSelection(Laws.EU_561_2006, InfractionTexts.LawText(Laws.EU_561_2006, gSettings)));
            list.Add(new LawSelection(Laws.EU_561_2006_NO_ArbZG, InfractionTexts.LawText(Laws.EU_561_2006_NO_ArbZG, gSettings)));
            // The three extended-work law sets appear only when this program option is set; unlike
            // other optional entries they are never added as locked, so GetLawText returns an
            // empty string for them when the option is off.
            if (gSettings.ProgOptions.Law_extended_work_4002)
            {
                list.Add(new LawSelection(Laws.EU_VO561_EXTENDED_WORK, InfractionTexts.LawText(Laws.EU_VO561_EXTENDED_WORK, gSettings)));
                list.Add(new LawSelection(Laws.EU_VO561_NO_BREAK_EXTENDED_WORK, InfractionTexts.LawText(Laws.EU_VO561_NO_BREAK_EXTENDED_WORK, gSettings)));
                list.Add(new LawSelection(Laws.DE_FPersV_EG_561_2006_EXTENDED_WORK, InfractionTexts.LawText(Laws.DE_FPersV_EG_561_2006_EXTENDED_WORK, gSettings)));
            }
            list.Add(new LawSelection(Laws.ArbZG_DE, InfractionTexts.LawText(Laws.ArbZG_DE, gSettings)));
            list.Add(new LawSelection(Laws.AETR_2010, InfractionTexts.LawText(Laws.AETR_2010, gSettings)));            
            list.Add(new LawSelection(Laws.FPVOiVEU561_DE, InfractionTexts.LawText(Laws.FPVOiVEU561_DE, gSettings)));
            // The two FPVOiVEU561_DE_LB3 variants are unlocked with the bus module licence, or
            // with the IsPoliceControlIxvoVia licence when licence option 99 reads zero.
            if (TachoPlus.Licensing.LicenceFlags.IsBusModul || (TachoPlus.Licensing.LicenceFlags.IsPoliceControlIxvoVia && LicenceUtils.GetOption(99) == 0))
            {
                list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3p, InfractionTexts.LawText(Laws.FPVOiVEU561_DE_LB3p, gSettings)));
                list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3m, InfractionTexts.LawText(Laws.FPVOiVEU561_DE_LB3m, gSettings)));
            }
            else
            {                
                // Without that licence they appear only in the full list, and then as locked.
                if (all)
                {
                    list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3p, InfractionTexts.LawText(Laws.FPVOiVEU561_DE_LB3p, gSettings), true));
                    list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3m, InfractionTexts.LawText(Laws.FPVOiVEU561_DE_LB3m, gSettings), true));
                }
            }
                        
            // CH_ARV1_95 follows the same build-flag rule as the Swiss sets above but is added
            // here so it sits after the German entries in list order.
            if (CompilationFlags.IsObrebex)
            {
                list.Add(new LawSelection(Laws.CH_ARV1_95, InfractionTexts.LawText(Laws.CH_ARV1_95, gSettings)));
            }
            else if (all)
            {
                list.Add(new LawSelection(Laws.CH_ARV1_95, InfractionTexts.LawText(Laws.CH_ARV1_95, gSettings), true));
            }
            list.Add(new LawSelection(Laws.EU_3820_85, InfractionTexts.LawText(Laws.EU_3820_85, gSettings)));

            // This is the negation of the police part of the condition above, without the bus
            // module: AETR is unlocked only for IsPoliceControlIxvoVia with option 99 at zero, and
            // otherwise appears only in the full list, locked.
            if (!TachoPlus.Licensing.LicenceFlags.IsPoliceControlIxvoVia || LicenceUtils.GetOption(99) != 0)
            {
                if (all)
                {
                    list.Add(new LawSelection(Laws.AETR, InfractionTexts.LawText(Laws.AETR, gSettings), true));
                }
            }
            else
            {                
                list.Add(new LawSelection(Laws.AETR, InfractionTexts.LawText(Laws.AETR, gSettings)));
            }            

            if (all)
            {
                // The Laws.None entry uses a text resource with a fallback string and is always
                // locked, so its name is shown wrapped in parentheses.
                list.Add(new LawSelection(Laws.None, TextResources.GetText(4572, "Vorgabe"), true));
            }
            return list;            
        }

        /// <summary>
        /// Unlike GetLawSelections, no build or licence flag is consulted; the caller decides
        /// whether the Swiss and bus sets are included, and every law entry is unlocked apart from
        /// Laws.None.
        /// </summary>
        public static List<LawSelection> GetLawSelectionsForWeb(bool includeSwitzerland, bool includeBusModule, CommonProperties.CommonSettings gSettings)
        {
            var list = new List<LawSelection>();
            // Without settings, names come from TextResources with built-in fallback strings
            // instead of InfractionTexts.LawText, which receives gSettings; both branches add the
            // same laws in the same order.
            if (gSettings == null)
            {
                if (includeSwitzerland)
                {
                    list.Add(new LawSelection(Laws.CH_ARV1_2011, TextResources.GetText(4379, "CH ARV 1/2011")));
                    list.Add(new LawSelection(Laws.LI_AETR, TextResources.GetText(8209, "LI ARV/2011 i.V.m. AETR 2010")));
                    list.Add(new LawSelection(Laws.LI_ARV_2011, TextResources.GetText(7950, "LI ARV/2011 i.V.m. EU(VO)561/2006")));
                    list.Add(new LawSelection(Laws.CH_ARV2_98, TextResources.GetText(1181, "CH ARV 2")));
                    list.Add(new LawSelection(Laws.CH_ARV1_95, TextResources.GetText(1180, "CH ARV 1/95")));
                    list.Add(new LawSelection(Laws.CH_ARV2_98_100pTaxi, TextResources.GetText(8129, "CH ARV 2 Vollzeit Taxi")));
                }

                if (includeBusModule)
                {
                    list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3p, TextResources.GetText(5428, "DE FPersV Linienbus >3Km")));
                    list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3m, TextResources.GetText(5427, "DE FPersV Linienbus <3Km")));
                }

                list.Add(new LawSelection(Laws.EU_561_2006_NO_ArbZG, TextResources.GetText(5864, "EU VO 561/2006 ohne Arbeitszeit")));
                list.Add(new LawSelection(Laws.FPVOiVEU561_DE, TextResources.GetText(4293, "DE FPersV i.V.m. EU(VO)561/2006")));
                list.Add(new LawSelection(Laws.AETR_2010, TextResources.GetText(4255, "AETR 2010")));
                list.Add(new LawSelection(Laws.ArbZG_DE, TextResources.GetText(3396, "ArbZG (DE)")));
                list.Add(new LawSelection(Laws.AETR, TextResources.GetText(1991, "AETR Güterverkehr")));
                list.Add(new LawSelection(Laws.EU_561_2006, TextResources.GetText(1597, "EU VO 561/2006 + 2002/15/EG")));
                list.Add(new LawSelection(Laws.EU_3820_85, TextResources.GetText(1179, "EU VO 3820/85")));
            }
            else
            {
                if (includeSwitzerland)
                {
                    list.Add(new LawSelection(Laws.CH_ARV1_2011, InfractionTexts.LawText(Laws.CH_ARV1_2011, gSettings)));
                    list.Add(new LawSelection(Laws.LI_AETR, InfractionTexts.LawText(Laws.LI_AETR, gSettings)));
                    list.Add(new LawSelection(Laws.LI_ARV_2011, InfractionTexts.LawText(Laws.LI_ARV_2011, gSettings)));
                    list.Add(new LawSelection(Laws.CH_ARV2_98, InfractionTexts.LawText(Laws.CH_ARV2_98, gSettings)));
                    list.Add(new LawSelection(Laws.CH_ARV1_95, InfractionTexts.LawText(Laws.CH_ARV1_95, gSettings)));
                    list.Add(new LawSelection(Laws.CH_ARV2_98_100pTaxi, InfractionTexts.LawText(Laws.CH_ARV2_98_100pTaxi, gSettings)));
                }

                if (includeBusModule)
                {
                    list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3p, InfractionTexts.LawText(Laws.FPVOiVEU561_DE_LB3p, gSettings)));
                    list.Add(new LawSelection(Laws.FPVOiVEU561_DE_LB3m, InfractionTexts.LawText(Laws.FPVOiVEU561_DE_LB3m, gSettings)));
                }

                list.Add(new LawSelection(Laws.EU_561_2006_NO_ArbZG, InfractionTexts.LawText(Laws.EU_561_2006_NO_ArbZG, gSettings)));
                list.Add(new LawSelection(Laws.FPVOiVEU561_DE, InfractionTexts.LawText(Laws.FPVOiVEU561_DE, gSettings)));
                list.Add(new LawSelection(Laws.AETR_2010, InfractionTexts.LawText(Laws.AETR_2010, gSettings)));
                list.Add(new LawSelection(Laws.ArbZG_DE, InfractionTexts.LawText(Laws.ArbZG_DE, gSettings)));
                list.Add(new LawSelection(Laws.AETR, InfractionTexts.LawText(Laws.AETR, gSettings)));
                list.Add(new LawSelection(Laws.EU_561_2006, InfractionTexts.LawText(Laws.EU_561_2006, gSettings)));
                list.Add(new LawSelection(Laws.EU_3820_85, InfractionTexts.LawText(Laws.EU_3820_85, gSettings)));
            }            

            // Added in every case, so the result is never empty.
            list.Add(new LawSelection(Laws.None, TextResources.GetText(4572, "Vorgabe"), true));
            // Insertion order is discarded; the caller receives entries ordered from the highest
            // numeric law id to the lowest.
            return list.OrderByDescending(x => x.Id).ToList();
        }


        /// <summary>
        /// Each call rebuilds the full list, calling InfractionTexts.LawText once per entry, and
        /// scans it in order, returning the first match. Locked laws come back with their wrapped
        /// name, for example "( " + name + " )".
        /// </summary>
        public static string GetLawText(Laws law, CommonProperties.CommonSettings gSettings)
        {
            foreach (LawSelection item in GetLawSelections(true, gSettings))
            {
                if (item.Law == law)
                {
                    return item.Name;
                }
            }
            // Reached for laws the full list does not contain, such as the extended-work sets when
            // their program option is off.
            return string.Empty;
        }

        /// <summary>
        /// Same list as GetLawSelections with all true, including locked entries and the Laws.None
        /// entry.
        /// </summary>
        public static List<LawSelection> LawSelectionsAll (CommonProperties.CommonSettings gSettings)
        {
            return GetLawSelections(true, gSettings);
        }
    }
}
