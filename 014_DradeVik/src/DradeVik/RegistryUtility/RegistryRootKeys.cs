/*
 * Lists the Windows registry root hives; members number from zero in declaration order.
 */
namespace DradeVik.Tplus.Utils
{
    public enum RegistryRootKeys
    {
        HKEY_CLASSES_ROOT,
        HKEY_CURRENT_CONFIG,
        HKEY_CURRENT_USER,
        HKEY_DYN_DATA,
        HKEY_LOCAL_MACHINE,
        HKEY_PERFORMANCE_DATA,
        HKEY_USERS
    }
}
