/*
 * Counts infringements per law category. Both overloads start from a dictionary seeded with every
 * LawCategory value at zero, so categories with no infringements still appear, then add one per
 * item. One overload reads the category stored on each item; the other derives it from the
 * infringement number.
 */
using System;
using System.Collections.Generic;
using STData = DradeVik.Tplus.Data;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
    public static class LawCategoryUtils
    {

        public static Dictionary<LawCategory, int> GetCategoryCounts(List<STData.InfringementIllustrated> infringements) 
        {
            Dictionary<LawCategory, int> counts = InitDictionary();
            foreach (STData.InfringementIllustrated infringement in infringements) 
            {
                AddCount(counts, infringement.LawCategory);
            }
            return counts;
        }

        public static Dictionary<LawCategory, int> GetCategoryCounts(List<Infringement> infringements, LawSettings lawSettings)
        {
            Dictionary<LawCategory, int> counts = InitDictionary();
            foreach (Infringement infringement in infringements)
            {
                LawCategory cat = InfractionTexts.GetLawCategory(infringement.Number);
                AddCount(counts, cat);
            }
            return counts;
        }

        private static Dictionary<LawCategory, int> InitDictionary() 
        {
            Dictionary<LawCategory, int> counts = new Dictionary<LawCategory, int>();
            // Seeding all enum values lets callers index any defined category without a
            // missing-key check.
            foreach (LawCategory item in Enum.GetValues(typeof(LawCategory)))
            {
                counts.Add(item, 0);
            }
            return counts;
        }

        private static void AddCount(Dictionary<LawCategory, int> counts, LawCategory category) 
        {
            // A category outside the seeded values, such as an undefined enum value cast from an
            // integer, gets its own entry starting at 1.
            if (counts.ContainsKey(category))
            {
                counts[category]++;
            }
            else
            {
                counts.Add(category, 1);
            }
        }
    }
}
