/*
 * Stores a float as the 16 raw bits of a half-precision value and back, so 1.0f becomes 0x3C00, at
 * half precision.
 */
using System;

namespace Smooth
{
    public static class HalfHelper
    {
        public static ushort Compress(float value)
        {
            return (ushort)BitConverter.HalfToInt16Bits((Half)value);
        }

        public static float Decompress(ushort value)
        {
            return (float)BitConverter.Int16BitsToHalf((short)value);
        }
    }
}
