using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DradeVik.GlobalSetting;
using DradeVik.Resources;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Credentials
{
    /// <summary>
    /// The password rules of the installation: complexity of a new password and how long a
    /// password stays valid. They are global settings (section Global_PasswordPolicy), read fresh
    /// from the database so a change by the administrator applies at the next login. A value of 0
    /// switches the rule off; with no stored values every password is accepted and never expires.
    /// </summary>
    public class PasswordPolicy
    {
        public const string SectionName = "Global_PasswordPolicy";

        public int MinLength { get; set; }
        public bool RequireUpperCase { get; set; }
        public bool RequireLowerCase { get; set; }
        public bool RequireDigit { get; set; }
        public bool RequireSpecialChar { get; set; }
        /// <summary> Days a password stays valid after its last change; 0 = never expires.</summary>
        public int ExpirationDays { get; set; }
        /// <summary> Days before the expiry from which the user is warned.</summary>
        public int WarningDays { get; set; }

        public static PasswordPolicy LoadPasswordPolicyFromSettings(SqlConnection connection, GlobalSettings settings)
        {
            return new PasswordPolicy
            {
                MinLength = settings.GetParamDB(connection, SectionName, "minLength", STypes.Global, 0),
                RequireUpperCase = settings.GetParamDB(connection, SectionName, "requireUpperCase", STypes.Global, false),
                RequireLowerCase = settings.GetParamDB(connection, SectionName, "requireLowerCase", STypes.Global, false),
                RequireDigit = settings.GetParamDB(connection, SectionName, "requireDigit", STypes.Global, false),
                RequireSpecialChar = settings.GetParamDB(connection, SectionName, "requireSpecialChar", STypes.Global, false),
                ExpirationDays = settings.GetParamDB(connection, SectionName, "expirationDays", STypes.Global, 0),
                WarningDays = settings.GetParamDB(connection, SectionName, "warningDays", STypes.Global, 0)
            };
        }

        public bool IsPasswordValid(string password)
        {
            password = password ?? "";
            return password.Length >= MinLength
                && (!RequireUpperCase || password.Any(char.IsUpper))
                && (!RequireLowerCase || password.Any(char.IsLower))
                && (!RequireDigit || password.Any(char.IsDigit))
                && (!RequireSpecialChar || password.Any(c => !char.IsLetterOrDigit(c)));
        }

        /// <summary>
        /// True when the user's password is older than ExpirationDays. daysToExpiration is the
        /// number of whole days left (negative once expired); needsWarning is set when the expiry
        /// lies within the warning days.
        /// </summary>
        public bool IsPasswordExpired(User user, out bool needsWarning, out int daysToExpiration)
        {
            needsWarning = false;
            daysToExpiration = 0;
            if (ExpirationDays <= 0)
            {
                return false;
            }

            daysToExpiration = (int)Math.Floor((user.LastPasswordChange.Date.AddDays(ExpirationDays) - DateTime.Now.Date).TotalDays);
            if (daysToExpiration <= 0)
            {
                return true;
            }

            needsWarning = daysToExpiration <= WarningDays;
            return false;
        }

        /// <summary> The active complexity rules, one per line.</summary>
        public string GetPasswordComplexityText()
        {
            var lines = new List<string>();
            if (MinLength > 0)
                lines.Add(TextResources.GetText("PasswordPolicy_MinLength", "- mindestens {0} Zeichen", MinLength));
            if (RequireUpperCase)
                lines.Add(TextResources.GetText("PasswordPolicy_UpperCase", "- mindestens ein Großbuchstabe"));
            if (RequireLowerCase)
                lines.Add(TextResources.GetText("PasswordPolicy_LowerCase", "- mindestens ein Kleinbuchstabe"));
            if (RequireDigit)
                lines.Add(TextResources.GetText("PasswordPolicy_Digit", "- mindestens eine Ziffer"));
            if (RequireSpecialChar)
                lines.Add(TextResources.GetText("PasswordPolicy_SpecialChar", "- mindestens ein Sonderzeichen"));
            return string.Join("\n", lines);
        }
    }
}
