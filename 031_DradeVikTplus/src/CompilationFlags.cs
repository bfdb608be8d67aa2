/*
 * Keeps product feature switches as mutable static fields, all false until something assigns them.
 * They can be copied to and from a plain instance object. ToInstance takes a snapshot of every
 * static field into a new CompilationFlagsInstance, and SetFromInstance writes an instance back
 * over all statics. The statics are plain fields without locking, so readers see whatever was
 * assigned last.
 */
namespace DradeVik.Tplus
{ 
  public static class CompilationFlags
  {
    public static bool IsOrgData;
    public static bool IsFleet;
    public static bool IsPersonal;
    public static bool IsPolice;
    public static bool IsDcable;
    public static bool IsNetbox;
    public static bool IsMobatime;
    public static bool IsIxvoVia;
    public static bool IsDataStandard;
    public static bool IsFreeDriver;
    public static bool IsDbConfig;
    public static bool IsConveyer;
    public static bool IsInspectionKey;
    public static bool IsNoLogin;
    public static bool IsVpMos;
    public static bool IsVpEhManPd;
    public static bool IsOff2;
    public static bool IsApi;
    public static bool IsDebug;
    /// <summary> The Obrebex edition is the Mobatime build (MainApp passes IsMobatime as Installation's Obrebex flag).</summary>
    public static bool IsObrebex => IsMobatime;

    /// <summary>
    /// Returns a new object on each call, so later changes to the static flags do not alter a
    /// snapshot already taken.
    /// </summary>
    public static CompilationFlagsInstance ToInstance()
    {
      return new CompilationFlagsInstance
      {
        IsOrgData = IsOrgData,
        IsFleet = IsFleet,
        IsPersonal = IsPersonal,
        IsPolice = IsPolice,
        IsDcable = IsDcable,
        IsNetbox = IsNetbox,
        IsMobatime = IsMobatime,
        IsIxvoVia = IsIxvoVia,
        IsDataStandard = IsDataStandard,
        IsFreeDriver = IsFreeDriver,
        IsDbConfig = IsDbConfig,
        IsConveyer = IsConveyer,
        IsInspectionKey = IsInspectionKey,
        IsNoLogin = IsNoLogin,
        IsVpMos = IsVpMos,
        IsVpEhManPd = IsVpEhManPd,
        IsOff2 = IsOff2,
        IsApi = IsApi,
        IsDebug = IsDebug
      };
    }

    /// <summary>
    /// Overwrites all nineteen flags at once. A null argument throws NullReferenceException at the
    /// first read, before any flag has changed.
    /// </summary>
    public static void SetFromInstance(CompilationFlagsInstance flags)
    {
      IsOrgData = flags.IsOrgData;
      IsFleet = flags.IsFleet;
      IsPersonal = flags.IsPersonal;
      IsPolice = flags.IsPolice;
      IsDcable = flags.IsDcable;
      IsNetbox = flags.IsNetbox;
      IsMobatime = flags.IsMobatime;
      IsIxvoVia = flags.IsIxvoVia;
      IsDataStandard = flags.IsDataStandard;
      IsFreeDriver = flags.IsFreeDriver;
      IsDbConfig = flags.IsDbConfig;
      IsConveyer = flags.IsConveyer;
      IsInspectionKey = flags.IsInspectionKey;
      IsNoLogin = flags.IsNoLogin;
      IsVpMos = flags.IsVpMos;
      IsVpEhManPd = flags.IsVpEhManPd;
      IsOff2 = flags.IsOff2;
      IsApi = flags.IsApi;
      IsDebug = flags.IsDebug;
    }
  }

  /// <summary>
  /// Field-for-field mirror of the static flags. A flag added to one class must also be added to
  /// the other and to both copy methods, or it is silently dropped when copying.
  /// </summary>
  public class CompilationFlagsInstance
  {
    public bool IsOrgData;
    public bool IsFleet;
    public bool IsPersonal;
    public bool IsPolice;
    public bool IsDcable;
    public bool IsNetbox;
    public bool IsMobatime;
    public bool IsIxvoVia;
    public bool IsDataStandard;
    public bool IsFreeDriver;
    public bool IsDbConfig;
    public bool IsConveyer;
    public bool IsInspectionKey;
    public bool IsNoLogin;
    public bool IsVpMos;
    public bool IsVpEhManPd;
    public bool IsOff2;
    public bool IsApi;
    public bool IsDebug;
  }
}
