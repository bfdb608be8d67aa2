/*
 * Enumerates the countries whose national driving and rest rules can be selected, each with a
 * fixed explicit number.
 */
using System.Collections.Generic;

namespace TachoPlus.Infringements
{
    public enum Country
    {
        // A Country List

        Undefined = 0,
        Germany = 1,  
        Switzerland = 2,  
        Austria = 3,  
        Belgium = 4,  
        Spain = 5,  
        France = 6,  
        Slovenia = 7,  
        Italy = 8,  
        Italy_DDL_27_06_2007 = 9,  
        Netherlands = 10,  
        Poland = 11, 
        Rumania = 12,  
        Portugal = 13,  
        Croatia = 14,  
        Sweden = 15
    }
}
