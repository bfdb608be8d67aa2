/*
 * File formats and their text names for each record kind.
 */
using System;

namespace Telematics.TachoShare.Model
{
    public enum FileFormat
    {
        DDD, TGD, V1B_C1B
    }

    public static class FileFormatExtensions
    {
        /// <summary>
        /// Type here is the Model enum. V1B_C1B becomes V1B or C1B, and other formats use the enum
        /// name.
        /// </summary>
        public static string ToString(this FileFormat format, Type type)
        {
            if(format == FileFormat.V1B_C1B)
            {
                if (type == Type.VEHICLE) return "V1B";
                if (type == Type.DRIVER) return "C1B";
            }

            return format.ToString();
        }
    }
}
