// Stand-in for the Smooth Sync plug-in's Smooth.HalfHelper: packs a float into a 16-bit half and back.
using System;

namespace Smooth
{
	public static class HalfHelper
	{
		public static ushort Compress(float value)
		{
			return BitConverter.HalfToUInt16Bits((Half)value);
		}

		public static float Decompress(ushort value)
		{
			return (float)BitConverter.UInt16BitsToHalf(value);
		}
	}
}
