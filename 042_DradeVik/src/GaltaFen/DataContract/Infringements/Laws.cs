/*
 * Numbers the rule sets with consecutive values from None at 0 through 18, so an unset field of
 * this type reads as None.
 */
namespace GaltaFen.DataContract.Infringements
{
    public enum Laws
    {
        None = 0,
        EU_3820_85 = 1,
        EU_561_2006 = 2,
        CH_ARV1_95 = 3, 
        CH_ARV1_2011 = 4,
        CH_ARV2_98 = 5,
        AETR = 6,
        ArbZG_DE = 7,
        AETR_2010 = 8,
        FPVOiVEU561_DE = 9,
        FPVOiVEU561_DE_LB3p = 10,
        FPVOiVEU561_DE_LB3m = 11,
        EU_561_2006_NO_ArbZG = 12,
        EU_561_2006_workLaw_S1 = 13,
        EU_561_2006_workLaw_S2 = 14,
        EU_561_2006_workLaw_S3 = 15,
        LI_ARV_2011 = 16,
        LI_AETR = 17,
        CH_ARV2_98_100pTaxi = 18,
        
    }
}
