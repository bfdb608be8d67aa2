/*
 * Decides whether a feature is switched on by comparing the entry assembly's version with the
 * minimum version stored for that feature. A feature is also on if its enum value plus 80000
 * appears in the program options' FeatureFlags. Features without a table entry are always on, and
 * so is every feature when the entry assembly's version can't be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TachoPlus.Properties.FeatureFlags
{
    public class FeatureFlag
    {
        public Version Version { get; private set; }
        public FeatureFlagEnum Flag { get; private set; }
        private FeatureFlag(FeatureFlagEnum flag, Version version)
        {
            this.Flag = flag;
            this.Version = version;
        }

        /// <summary>
        /// Features and the product version from which each is on without an option; a flag missing
        /// here counts as on.
        /// </summary>
        private static List<FeatureFlag> featureFlags = new List<FeatureFlag>()
        {
            new FeatureFlag(FeatureFlagEnum.ProfilePicture, new Version(4,1)),
            new FeatureFlag(FeatureFlagEnum.AdvisingFormsInDocumentManagement, new Version(4,1))
        };
        private static Version _productVersion;
        /// <summary>
        /// Read once from the entry assembly and cached; if GetEntryAssembly returns null, the
        /// field stays null and the lookup is retried on each read.
        /// </summary>
        private static Version productVersion
        {
            get
            {
                if (_productVersion == null)
                {
                    _productVersion = Assembly.GetEntryAssembly()
                        ?.GetName()
                        ?.Version;
                }

                return _productVersion;
            }
        }
        public static bool IsFeatureActive(FeatureFlagEnum flag)
        {
            var featureFlag = featureFlags.FirstOrDefault(x => x.Flag == flag);
            if (featureFlag == null || productVersion == null)
                return true;
            // For example, AdvisingFormsInDocumentManagement (value 1) needs version 4.1 or later,
            // or the id 80001 in the options list.
            return productVersion.CompareTo(featureFlag.Version) >= 0 || MainProperties.ProgOptions.FeatureFlags.Contains(80000 + (int)flag);
        }
    }

    public enum FeatureFlagEnum
    {
        ProfilePicture,
        AdvisingFormsInDocumentManagement
    }
}
