/*
 * Holds a user account record and checks its login. Role bits are tested with a mask. A login
 * containing a backslash has its password checked against a domain directory, and any other login
 * is checked against a stored hash. On the domain path the login is split into domain and account
 * name, the account is looked up, and the password is proved by binding to that account's
 * directory entry with the supplied credentials and running a search. On the local path the SHA1
 * Base64 hash from HashPassword is compared with Password.
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DradeVik.Tplus.Credentials
{
  public class UserBase
  {
      public UserBase()
      {
      }

      public virtual long IxUser { get; set; }

    public virtual string Name { get; set; }

    public virtual string Login { get; set; }

    public virtual string Password { get; set; }

    public virtual bool IsActive { get; set; }

    public virtual Role UserRole { get; set; }

    /// <summary>
    /// Passes only when every bit set in role is also set in UserRole: UserRole = A|B passes
    /// CheckRole(A) but fails CheckRole(A|C), and a role with no bits set always passes.
    /// </summary>
    public bool CheckRole(Role role)
    {
      return (UserRole & role) == role;
    }

    /// <summary>
    /// An inactive user fails before any password is looked at. A backslash login goes to the
    /// directory, and an empty or null password is rejected first. Otherwise a non-empty password
    /// must hash to the stored Password, and an empty stored Password matches only an empty input.
    /// </summary>
    public bool CheckPassword(string password)
    {
        if (!IsActive) return false;

        if (Login.Contains(@"\"))
        {
            return !string.IsNullOrEmpty(password) && CheckDomainPassword(Login, password);
        }
        else
        {
            return (password.Length > 0 && Password == HashPassword(password)) ||
                (Password.Length == 0 && password.Length == 0);
        }
    }

    /// <summary>
    /// Null or empty input is returned unchanged, so an empty stored Password stays empty and can
    /// be compared against directly. Other input is hashed from its UTF-16 bytes, and the 20-byte
    /// SHA1 digest always encodes to a 28-character Base64 string.
    /// </summary>
    public static string HashPassword(string password)
    {
        if (string.IsNullOrEmpty(password))
        {
            return password;
        }
        else
        {
            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
            UnicodeEncoding encoding = new UnicodeEncoding();
            return Convert.ToBase64String(sha.ComputeHash(encoding.GetBytes(password)));
        }
    }

    /// <summary>
    /// "DOMAIN\name" splits into the domain used for the PrincipalContext and the SAM account name;
    /// parts after a second backslash are ignored. A login that does not split, or an account that
    /// is not found, gives false.
    /// </summary>
    private bool CheckDomainPassword(string login, string password)
    {

        string[] parts = login.Split(new[] { '\\' });

        if (parts.Length > 1)
        {
            string domain = parts[0];
            string username = parts[1];
            using (PrincipalContext ctx = new PrincipalContext(ContextType.Domain, domain))
            {
                using (UserPrincipal user = UserPrincipal.FindByIdentity(ctx, IdentityType.SamAccountName, username))
                {
                    if (user == null)
                    {
                        return false;
                    }
                    // The account's distinguished name becomes the LDAP path, so the bind in
                    // ValidatePassword targets that user's own entry.
                    return ValidatePassword("LDAP://" + user.DistinguishedName, username, password);
                }

            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The credentials are only used when FindOne runs the search. Any exception from it gives
    /// false, and a search that completes gives true without its result being inspected.
    /// </summary>
    private static bool ValidatePassword(string path, string accountName, string password)
    {
        using (DirectoryEntry root = new DirectoryEntry(path, accountName, password))
        {
            using (DirectorySearcher snoop = new DirectorySearcher(root))
            {
                snoop.PropertiesToLoad.Add("cn");
                snoop.Filter = "(sAMAccountName=" + EscapeLdapFilterValue(accountName) + ")";
                try
                {
                    snoop.FindOne();
                    return true;
                }
                catch (Exception ex)
                {

                    return false;
                }
            }
        }
    }

    /// <summary>
    /// The backslash is replaced first so the backslashes added by the later escapes are not
    /// escaped again; "a*b" becomes "a\2ab".
    /// </summary>
    private static string EscapeLdapFilterValue(string value)
    {
        if (string.IsNullOrEmpty(value)) return value;
        return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
    }

    /// <summary>
    /// Returns Name as is, so a user without a name shows as null.
    /// </summary>
    public override string ToString()
    {
      return Name;
    }

  }
}
