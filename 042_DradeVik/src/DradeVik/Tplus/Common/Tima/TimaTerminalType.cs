/*
 * Terminal kinds: 0 is the default and 1 the only other named kind.
 */
namespace DradeVik.Tplus.Common.Tima
{
    public enum TimaTerminalType
    {
        Default = 0,
        /// <summary>
        /// Exporttyp
        /// </summary>
        AMX_MobaTime_Terminal = 1
    }
}
