/*
 * Defines a serializable exception with the usual constructor set, including the protected
 * constructor that rebuilds it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace DradeVik.Tplus
{
  [Serializable]
  public class UncaughtCoworkerException : Exception
  {
    public UncaughtCoworkerException() { }
    public UncaughtCoworkerException(string message) : base(message) { }
    public UncaughtCoworkerException(string message, Exception inner) : base(message, inner) { }

    protected UncaughtCoworkerException(
      SerializationInfo info,
      StreamingContext context)
      : base(info, context) { }
  }
}
