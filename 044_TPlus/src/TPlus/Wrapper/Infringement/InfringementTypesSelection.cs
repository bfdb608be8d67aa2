/*
 * Works out which infringement law categories a report should show and filters infringement lists
 * by them. GetSelectionInfringementTypes builds one entry per LawCategory with its caption and a
 * checked state read from the settings. GetSelectionInfringementTypesDict turns that list into a
 * category-to-checked map. GetFilteredSelectedInfringementTypes reads a map of that shape from the
 * report settings and drops infringements whose number belongs to an unchecked category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using TachoPlus.Infringements;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;

namespace TPlus.Wrapper.Infringement
{
    public class InfringementTypesSelection
    {
        #region public methods

        /// <summary>
        /// Only categories mapped to false are removed; categories missing from the map are kept.
        /// With no settings, no map or nothing to exclude, the same list instance is returned, not
        /// a copy.
        /// </summary>
        public static List<InfringementIllustrated> GetFilteredSelectedInfringementTypes(List<InfringementIllustrated> infringements, InfringementAdvisingReportSettings infringementAdvisingReportSettings)
        {
            if (infringementAdvisingReportSettings?.SelectedInfringementCategories != null)
            {
                var infriNumbersToExclude = new HashSet<InfringementNumber>();
                IEnumerable<InfringementNumber> allInfriNumbers = Enum.GetValues(typeof(InfringementNumber)).Cast<InfringementNumber>();

                foreach (LawCategory category in infringementAdvisingReportSettings.SelectedInfringementCategories.Keys)
                {
                    if (!infringementAdvisingReportSettings.SelectedInfringementCategories[category])
                    {
                        // Every InfringementNumber is matched against each unchecked category
                        // through InfractionTexts.GetLawCategory, so the excluded set holds all
                        // numbers of those categories.
                        foreach (InfringementNumber infriNum in allInfriNumbers)
                        {
                            if (InfractionTexts.GetLawCategory(infriNum) == category)
                            {
                                infriNumbersToExclude.Add(infriNum);
                            }
                        }
                    }
                }

                if (infriNumbersToExclude.Any())
                {
                    Func<InfringementNumber, bool> filter = (infriNum) => !infriNumbersToExclude.Contains(infriNum);
                    // AsOrdered keeps the input order in the
                    // returned list.
                    return infringements.AsParallel().AsOrdered().Where(infri => filter(infri.Number)).ToList();
                }
            }
            return infringements;
        }

        /// <summary>
        /// Keys are the categories and values their checked state, the shape
        /// GetFilteredSelectedInfringementTypes reads from the report settings.
        /// </summary>
        public static Dictionary<LawCategory, bool> GetSelectionInfringementTypesDict(CommonSettings settings, string settingsSection = null)
        {
            var result = new Dictionary<LawCategory, bool>();
            var selectedInfringementTypesList = GetSelectionInfringementTypes(settings, settingsSection);
            foreach (var infringementCategory in selectedInfringementTypesList)
            {
                result.Add(infringementCategory.InfriCategory, infringementCategory.IsChecked);
            }

            return result;
        }

        public static List<InfringementCategory> GetSelectionInfringementTypes(CommonSettings settings, string settingsSection)
        {
            var result = new List<InfringementCategory>();

            foreach (LawCategory category in Enum.GetValues(typeof(LawCategory)).Cast<LawCategory>())
            {
                var key = category.ToString();
                var infriCat = new InfringementCategory
                {
                    Name = key,
                    TranslatedName = InfractionTexts.GetCategoryCaption(category),
                    InfriCategory = category
                };

                // With no section, every category counts as checked. With a section, the value
                // stored under the category name is read, and a category that was never saved
                // defaults to checked.
                if (settingsSection != null)
                {
                    infriCat.IsChecked = settings.InfringementCategorySelection.GetGeneric(settingsSection, key, true);
                }
                else
                {
                    infriCat.IsChecked = true;
                }

                result.Add(infriCat);
            }

            return result;
        }

        #endregion
    }
}
