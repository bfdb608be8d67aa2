using System;

namespace GaltaFen.DataContract.TachoGroups
{
#if SERVER_OLDER_COPIES // out of the build: an older numbering (A = 0); NationNumeric.cs has the regulation's (UNK = 0), which the loaders read
  /// <summary>
  /// Only A and AL have explicit values. The members that follow count up from 1 in order, so
  /// inserting or reordering members shifts every later id. UNK stays fixed at 99.
  /// </summary>
  public enum NationNumeric
  {
    A = 0,
    AL = 1,
    AND,
    B,
    BG,
    BIH,
    BY,
    CH,
    CY,
    CZ,
    D,
    DK,
    E,
    EE,
    F,
    FIN,
    FL,
    FR,
    FYROM,
    GB,
    GR,
    H,
    I,
    IRL,
    IRN,
    IS,
    L,
    LT,
    LUX,
    LV,
    M,
    MC,
    MD,
    N,
    NL,
    P,
    PL,
    RO,
    RSM,
    RUS,
    S,
    SK,
    SLO,
    TN,
    TR,
    UA,
    UK,
    V,
    UNK = 99
  }
#endif

  [Serializable]
  public class Nation
  {
    public Nation(string name, string alphaCode, string isoCode3, NationNumeric nationNumeric)
    {
      // The cast to byte fits because the largest value is 99.
      Id = (byte) nationNumeric;
      Name = name;
      AlphaCode = alphaCode;
      IsoCode3 = isoCode3;
    }

    public byte Id { get; set; }

    public string Name { get; set; }

    public string AlphaCode { get; set; }

    public string IsoCode3 { get; set; }

    /// <summary>
    /// An Id with no matching member gives its digits, for example "120".
    /// </summary>
    public string NationNumericString
    {
      get { return ((NationNumeric) Id).ToString(); }
    }
  }
}
