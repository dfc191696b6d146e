/*
 * Concatenates two byte arrays into a new array, with the first array's bytes followed by the
 * second's; for example, lengths 3 and 2 give length 5.
 */
using System;

namespace Quadavex.LiveArc.DevicesAPI.Utilities
{
    public static class ByteArrayUtility
    {
        public static byte[] Combine(byte[] first, byte[] second)
        {
            byte[] ret = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }
    }
}
