/*
 * Immutable snapshot that VULink hands to OnProgress handlers: whole seconds since progress was
 * last reset, bytes received and sent, and the link status and last recorded error at that moment.
 */
using System;

namespace Tplus.VUSerial
{
    public class ProgressEventArgs : EventArgs
    {
        public readonly int upsecs;
        public readonly int inBytes;
        public readonly int outBytes;
        public readonly VULinkStatus status;
        public readonly LinkError lastError;

        public ProgressEventArgs(int upsecs, int inBytes, int outBytes, VULinkStatus status, LinkError lastError)
        {
            this.upsecs = upsecs;
            this.inBytes = inBytes;
            this.outBytes = outBytes;
            this.status = status;
            this.lastError = lastError;
        }
    }
}
