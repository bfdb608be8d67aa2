using System;

namespace DradeVik.Tplus.Exceptions
{
  /// <summary>
  /// <B>UnknownDataFormat</B> is an exception thrown when the file format of data is unknown
  /// by the bitstream structure family 
  /// </summary>
  public partial class UnknownDataFormat : Exception
  {
    /// <summary>
    /// Default constructor.
    /// UnknownDataFormat takes no argument
    /// </summary>
    public UnknownDataFormat() : base()
    {
    }
  }
}
