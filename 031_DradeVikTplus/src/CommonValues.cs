/*
 * Holds shared display fallbacks, looked up as localized texts with German defaults, plus one
 * integer constant.
 */
using DradeVik.Resources;

namespace DradeVik.Tplus
{
  /// <summary>
  /// Klasse mit generischen Konstanten
  /// </summary>
  public class CommonValues
  {
    public static string NoCardName => TextResources.GetText(6011, "Ohne Karte");
    public static string UnknownName => TextResources.GetText(4674, "Unbekannt");
    public const int UNK_KmTolerance = 4; 
  }
}
