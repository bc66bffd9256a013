/*
 * Packs a BitArray into bytes, with bit index 0 as the least significant bit of the first byte.
 */
using Belrador.Common.Enums;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Belrador.Common.Functions.Converters
{
    public static class ConvertBitArray
    { 
        public static byte ToByte(BitArray bitArray)
        {
            if (bitArray == null)
                throw new ArgumentNullException("bitArray");
            // Exactly 8 bits are required so the result fills one byte; any other count throws.
            if (bitArray.Count != 8)
                throw new ArgumentOutOfRangeException("bitArray");
            byte[] bytes = new byte[1];
            bitArray.CopyTo(bytes, 0);
            return bytes[0];
        }     
        public static byte[] ToByteArray(BitArray bitArray)
        {
            if (bitArray == null)
                throw new ArgumentNullException("bitArray");
            // Rounds up to whole bytes: 10 bits give 9/8+1 = 2 bytes, and 8 bits give 1.
            byte[] bytes = new byte[(bitArray.Length - 1) / 8 + 1];
            bitArray.CopyTo(bytes, 0);
            return bytes;
        }
    }
}
