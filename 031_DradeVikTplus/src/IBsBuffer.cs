/*
 * Gives readers a byte array and a settable current position in it.
 */
using System;

namespace DradeVik.Tplus
{
    public interface IBsBuffer
    {
        byte[] Buffer { get; }
       
        int Pos { get; set; }
    }
}
