/*
 * Derives the product's feature switches from the shared LicenceCollection.AllLicences. Each
 * property counts valid licences of certain types and, for some, compares or masks the option of
 * the first valid licence of a type. Nothing is cached, so every read rescans the collection and
 * checks validity against the clock again. HarddiskSum and ProcessorSum feed Licence's licence and
 * request strings. IgnorePolice switches off the police-control features, except where
 * CompilationFlags.IsInspectionKey applies, and ExistsTachoDiscInDB is one input to IsTachoDisk.
 */
using System;
using System.Linq;

namespace TachoPlus.Licensing
{
    public class LicenceFlags
    {
        public static int HarddiskSum; //Wert entspricht höchstens numerischem Wert des Char '9' ( ASCII )!!!
        public static int ProcessorSum; // sonst falsche Berechnung des Prüfpaares!
        public static bool IgnorePolice; //200 und 300 End- / Softfassung
        public static bool ExistsTachoDiscInDB;
        public static bool IsJobPlanServiceExpert; // set from the command line (jobplanserviceexpert)

        /// <summary>
        /// True when any of types 40 to 49 or 96 has a valid licence, which are the same types as
        /// Licence.EnterpriseTypes.
        /// </summary>
        public static bool IsEnterprise
        {
            //Konzept Reihenfolge: 4049, 4048, 4047, 4046, 4045, 4044, 4043, 4042, 4041, 4040 Enterprise 3.
            get
            {
                bool result = LicenceCollection.CheckCount(40, 1) ||
                              LicenceCollection.CheckCount(41, 1) ||
                              LicenceCollection.CheckCount(42, 1) ||
                              LicenceCollection.CheckCount(43, 1) ||
                              LicenceCollection.CheckCount(44, 1) ||
                              LicenceCollection.CheckCount(45, 1) ||
                              LicenceCollection.CheckCount(46, 1) ||
                              LicenceCollection.CheckCount(47, 1) ||
                              LicenceCollection.CheckCount(48, 1) ||
                              LicenceCollection.CheckCount(49, 1) ||
                              LicenceCollection.CheckCount(96, 1);
                
                return result;
            }
        }

        /// <summary>
        /// A type-96 licence makes both IsCloud and IsEnterprise true.
        /// </summary>
        public static bool IsCloud => LicenceCollection.CheckCount(95, 1) || LicenceCollection.CheckCount(96, 1);

        /// <summary>
        /// The option must be exactly 5 on the first valid type-23 licence; a value with further
        /// bits set gives false.
        /// </summary>
        public static bool IsNetboxTelematics => LicenceCollection.CheckCount(23, 1) && LicenceCollection.AllLicences.GetOption(23) == 5;

        /// <summary>
        /// Either a valid type-90 or a valid type-92 licence is enough.
        /// </summary>
        public static bool IsExpert
        {
            get
            {
                if (LicenceCollection.CheckCount(90, 1) || LicenceCollection.CheckCount(92, 1))
                {
                    return true;
                }
                return false;
            }
        }

        public static bool IsJobPlan => LicenceCollection.CheckCount(110, 1);

        /// <summary>
        /// Needs option exactly 1 on the first valid type-110 licence, whereas IsJobPlan needs only
        /// the licence.
        /// </summary>
        public static bool IsJobPlanExport => LicenceCollection.CheckCount(110, 1) && LicenceCollection.AllLicences.GetOption(110) == 1;

        /// <summary>
        /// The count check matters here because GetOption also returns 0 when no valid type-120
        /// licence exists, which would otherwise satisfy the comparison.
        /// </summary>
        public static bool IsModulonExport => LicenceCollection.CheckCount(120, 1) && LicenceCollection.AllLicences.GetOption(120) == 0;

        /// <summary>
        /// Expert status from type 92 alone still gives false: only the type-90 option is compared
        /// with 9, and GetOption returns 0 when no valid type-90 licence exists.
        /// </summary>
        public static bool IsExpertWithDelete
        {
            get
            {
                if (IsExpert)
                {

                    if (LicenceCollection.AllLicences.GetOption(90) == 9)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// The police-control levels share one pattern: a valid type-99 licence grants every level,
        /// and a type-16 licence grants a level by its option (MEDIUM 8, FULL 9, Enterprise 10,
        /// ASSISTENT 11 or more). IgnorePolice turns all of them off. For example, type 16 with
        /// option 10 gives MEDIUM, FULL and Enterprise but not ASSISTENT.
        /// </summary>
        public static bool IsPoliceControlEnterPrise
        {
            get
            {
                if (LicenceCollection.CheckCount(16, 1) || LicenceCollection.CheckCount(99, 1))
                {
                    if (!IgnorePolice)
                    {
                        // GetOption(16) reads only the first valid type-16 licence, so a higher
                        // option on a later one is not seen.
                        if (LicenceCollection.AllLicences.GetOption(16) >= 10 || LicenceCollection.CheckCount(99, 1))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // Reached when no type-16 or type-99 licence is valid, or when IgnorePolice is
                // set.
                return false;
            }
        }

        /// <summary>
        /// Options are not examined, so a type-11 auto reporter licence also makes this true.
        /// </summary>
        public static bool IsPersonal => LicenceCollection.CheckCount(11, 1) || LicenceCollection.CheckCount(12, 1);

        public static bool IsMinArchivePC =>
            LicenceCollection.CheckCount(10, 1) ||
            LicenceCollection.CheckCount(13, 1) ||
            LicenceCollection.CheckCount(14, 1) ||
            LicenceCollection.CheckCount(15, 1) ||
            LicenceCollection.CheckCount(16, 1) ||
            LicenceCollection.CheckCount(40, 1) ||
            LicenceCollection.CheckCount(41, 1) ||
            LicenceCollection.CheckCount(42, 1) ||
            LicenceCollection.CheckCount(43, 1) ||
            LicenceCollection.CheckCount(44, 1) ||
            LicenceCollection.CheckCount(45, 1) ||
            LicenceCollection.CheckCount(46, 1) ||
            LicenceCollection.CheckCount(47, 1) ||
            LicenceCollection.CheckCount(48, 1) ||
            LicenceCollection.CheckCount(49, 1) ||
            LicenceCollection.CheckCount(99, 1);

        /// <summary>
        /// Same list as IsMinArchivePC without type 10 but with IsCloud added, so types 95 and 96
        /// count here and not there.
        /// </summary>
        public static bool IsMinServer =>
            LicenceCollection.CheckCount(13, 1) ||
            LicenceCollection.CheckCount(14, 1) ||
            LicenceCollection.CheckCount(15, 1) ||
            LicenceCollection.CheckCount(16, 1) ||
            LicenceCollection.CheckCount(40, 1) ||
            LicenceCollection.CheckCount(41, 1) ||
            LicenceCollection.CheckCount(42, 1) ||
            LicenceCollection.CheckCount(43, 1) ||
            LicenceCollection.CheckCount(44, 1) ||
            LicenceCollection.CheckCount(45, 1) ||
            LicenceCollection.CheckCount(46, 1) ||
            LicenceCollection.CheckCount(47, 1) ||
            LicenceCollection.CheckCount(48, 1) ||
            LicenceCollection.CheckCount(49, 1) ||
            LicenceCollection.CheckCount(99, 1) ||
            IsCloud;

        /// <summary>
        /// Which type is checked depends on IsEnterprise: type 81 under an enterprise licence,
        /// otherwise type 71. Holding only the other one gives false.
        /// </summary>
        public static bool IsTIMA => IsEnterprise
                                         ? LicenceCollection.CheckCount(81, 1)
                                         : LicenceCollection.CheckCount(71, 1);

        /// <summary>
        /// Needs LicenceUtils.CheckRegistred(93) as well as at least one valid type-93 licence.
        /// </summary>
        public static bool IsReseller
        {
            get
            {
                if (LicenceUtils.CheckRegistred(93))
                {
                    if (LicenceCollection.CheckCount(93) > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public static bool IsVisu => LicenceCollection.CheckCount(13, 1);

        /// <summary>
        /// Module features read option bits of type 51, and of type 61 only when no valid type-51
        /// licence exists: bit 1 supplements, 2 shift times, 4 this bus module, 16 and 32 driver
        /// licence check, 64 statistics. A type-51 licence ends the search, so type 51 with option
        /// 1 plus type 61 with option 6 gives false here.
        /// </summary>
        public static bool IsBusModul
        {
            get
            {
                //51 Bus-Modul
                if (LicenceCollection.CheckCount(51, 1))
                {
                    // A nonzero result of the AND means bit 4 is set; the other bits of the option
                    // make no difference.
                    if ((LicenceCollection.AllLicences.GetOption(51) & 4) > 0)
                    {
                        return true;
                    }
                    
                    return false;
                }
                
                //61 Bus-Modul
                if (LicenceCollection.CheckCount(61, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(61) & 4) > 0)
                    {
                        return true;
                    }
                    
                    return false;
                }

                return false;
            }
        }

        public static bool IsPoliceControlFULL
        {
            get
            {
                if (LicenceCollection.CheckCount(16, 1) || LicenceCollection.CheckCount(99, 1))
                {
                    if (!IgnorePolice)
                    {
                        if (LicenceCollection.AllLicences.GetOption(16) >= 9 || LicenceCollection.CheckCount(99, 1))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                
                return false;
            }
        }

        public static bool IsPoliceControlASSISTENT
        {
            get
            {
                if (LicenceCollection.CheckCount(16, 1) || LicenceCollection.CheckCount(99, 1))
                {
                    if (!IgnorePolice)
                    {
                        if (LicenceCollection.AllLicences.GetOption(16) >= 11 || LicenceCollection.CheckCount(99, 1))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return false;
            }
        }

        public static bool IsPoliceControlMEDIUM
        {
            get
            {
                if (LicenceCollection.CheckCount(16, 1) || LicenceCollection.CheckCount(99, 1))
                {
                    if (!IgnorePolice)
                    {
                        if (LicenceCollection.AllLicences.GetOption(16) >= 8 || LicenceCollection.CheckCount(99, 1))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// IsInspectionKey returns true before any licence or IgnorePolice check. Otherwise any
        /// valid type-15 or type-16 licence is enough, whatever its option.
        /// </summary>
        public static bool IsPoliceControlPersonal
        {
            get
            {
                if (DradeVik.Tplus.CompilationFlags.IsInspectionKey)
                {
                    return true;
                }

                if (LicenceCollection.CheckCount(15, 1) || LicenceCollection.CheckCount(16, 1))
                {
                    if (!IgnorePolice)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Only type 99 counts here; a type-16 licence at any option level does not.
        /// </summary>
        public static bool IsPoliceControlIxvoVia
        {
            get
            {
                if (LicenceCollection.CheckCount(99, 1) && !IgnorePolice)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Unlike the graded levels, this needs no particular option on type 16.
        /// </summary>
        public static bool IsPoliceControl
        {
            get {
                if (LicenceCollection.CheckCount(16, 1) || LicenceCollection.CheckCount(99, 1))
                {
                    if (!IgnorePolice)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Falls back to LicenceUtils.AllowOptions(Supplements) only when neither type 51 nor type
        /// 61 is valid. A type-51 or type-61 licence without bit 1 gives false even if AllowOptions
        /// would allow it.
        /// </summary>
        public static bool IsExpenses
        {
            get
            {
                //51 Zuschläge
                if (LicenceCollection.CheckCount(51, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(51) & 1) > 0)
                    {
                        return true;
                    }
                    return false;
                }

                //61 Zuschläge
                if (LicenceCollection.CheckCount(61, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(61) & 1) > 0)
                    {
                        return true;
                    }
                    return false;
                }
            
                if (LicenceUtils.AllowOptions(Licence.OptionCategory.Supplements))
                {
                    return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Follows the same fallback rule as IsExpenses, with bit 2 and Shifttimes.
        /// </summary>
        public static bool IsShiftTime
        {
            get
            {
                //51 Schichtzeit
                if (LicenceCollection.CheckCount(51, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(51) & 2) > 0)
                    {
                        return true;
                    }
                    
                    return false;
                }

                //61 Schichtzeit
                if (LicenceCollection.CheckCount(61, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(61) & 2) > 0)
                    {
                        return true;
                    }
                    
                    return false;
                }
            
                if (LicenceUtils.AllowOptions(Licence.OptionCategory.Shifttimes))
                {
                    return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// The Pro bit 32 implies the basic check, so either bit 16 or bit 32 enables this; there
        /// is no AllowOptions fallback.
        /// </summary>
        public static bool IsDriverLicenseCheck
        {
            get
            {
                if (IsDriverLicenseCheckPro)
                {
                    return true;
                }

                //51 Prüfung des Führerscheins
                if (LicenceCollection.CheckCount(51, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(51) & 16) > 0)
                    {
                        return true;
                    }

                    return false;
                }

                //61 Prüfung des Führerscheins
                if (LicenceCollection.CheckCount(61, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(61) & 16) > 0)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
        }

        public static bool IsDriverLicenseCheckPro
        {
            get
            {
                //51 Prüfung des Führerscheins
                if (LicenceCollection.CheckCount(51, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(51) & 32) > 0)
                    {
                        return true;
                    }

                    return false;
                }

                //61 Prüfung des Führerscheins
                if (LicenceCollection.CheckCount(61, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(61) & 32) > 0)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses bit 64 with the same type-51-before-type-61 order and no AllowOptions fallback.
        /// </summary>
        public static bool IsStatisticModul
        {
            get
            {
                //51 Statistik
                if (LicenceCollection.CheckCount(51, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(51) & 64) > 0)
                    {
                        return true;
                    }

                    return false;
                }

                //61 Statistik
                if (LicenceCollection.CheckCount(61, 1))
                {
                    if ((LicenceCollection.AllLicences.GetOption(61) & 64) > 0)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Unlike IsExpenses, this ignores the type-51 and type-61 options and asks only
        /// LicenceUtils.AllowOptions(Supplements).
        /// </summary>
        public static bool IsMiLoG => LicenceUtils.AllowOptions(Licence.OptionCategory.Supplements);

        /// <summary>
        /// There are three independent routes. The first is any valid type-20 licence. The second
        /// applies when CompilationFlags.IsObrebex and ExistsTachoDiscInDB are set, LicenceUtils
        /// reports at most 10 drivers and no enterprise licence is valid. The third is police
        /// control at MEDIUM level or above, or a valid type-69 licence.
        /// </summary>
        public static bool IsTachoDisk
        {
            get
            {
                return (LicenceCollection.CheckCount(20) > 0) ||
                       (DradeVik.Tplus.CompilationFlags.IsObrebex && ExistsTachoDiscInDB && LicenceUtils.getNumberOfDrivers() <= 10 && !IsEnterprise) ||
                       (IsPoliceControlFULL || IsPoliceControlMEDIUM || LicenceCollection.CheckCount(69) > 0);
	        }
        }

        /// <summary>
        /// Needs option exactly 99 on the first valid type-49 licence.
        /// </summary>
        public static bool CreateVehicleDriversWithoutQuestionMark => LicenceCollection.CheckCount(49, 1) && LicenceCollection.AllLicences.GetOption(49) == 99;

        public enum PoliceIxvoViaType
        {
            Bayern = 0,
            MekPom = 1,
            Zurich = 2,
            Portugal = 3,
        }

        /// <summary>
        /// Depends only on CompilationFlags.IsObrebex and not on any licence.
        /// </summary>
        public static bool IsNightTimeArG => DradeVik.Tplus.CompilationFlags.IsObrebex;

        /// <summary>
        /// Returns true if the user has an autoreporter license
        /// </summary>
        public static bool IsAutoReporterActivated => LicenceCollection.CheckCount(11, 1)
                                                      && LicenceCollection.AllLicences.GetOptionAll(11).Any(option => option == 50);

        /// <summary>
        /// No licence type or option for a server flex licence is known anywhere in the code, so
        /// this reports "not licensed".
        /// </summary>
        public static bool IsServerFlex => false;
    }
}
