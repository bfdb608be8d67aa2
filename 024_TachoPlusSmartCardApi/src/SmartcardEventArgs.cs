/*
 * Carries one card-state change from SmartcardServer to SmartcardHandler subscribers: the server
 * that raised it, the slot number and the new status.
 */
using System;

namespace TachoPlus.SmartCardApi
{
   public class SmartcardEventArgs : EventArgs
   {
      readonly SmartcardServer server;
      readonly int device;
      readonly ScStatus status;

      internal SmartcardEventArgs(SmartcardServer server, int device, ScStatus status)
      {
         this.server = server;
         this.device = device;
         this.status = status;
      }

      public string CardStatusText()
      {
         // Gives text only for statuses ordered at or before Active in ScStatus, and null for the
         // rest. The slot number is shown modulo 255.
         return (status <= ScStatus.Active)
            ? string.Format("Status (Device {0}): {1}", device % 255, status)
            : null;
      }

      public string CurrentCardTerminalName { get { return Server.CurrentCardTerminalName; } }

      internal SmartcardServer Server { get { return server; } }

      internal int Device { get { return device; } }

      public ScStatus Status { get { return status; } }
   }
}
