/*
 * Static helpers that read arrays from a UNet NetworkReader. Each one first reads a UInt16 element
 * count, so an array holds at most 65535 items. It then reads that many elements with the matching
 * reader call. A count of zero yields a new empty array rather than null.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
	public class GeneratedNetworkCode
	{
		public static Vector2[] _ReadArrayVector2_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new Vector2[0];
			}
			Vector2[] array = new Vector2[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = reader.ReadVector2();
			}
			return array;
		}

		public static int[] _ReadArrayInt32_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new int[0];
			}
			int[] array = new int[num];
			for (int i = 0; i < num; i++)
			{
				// Elements are read as packed unsigned values and cast to int; values above
				// int.MaxValue wrap to negative.
				array[i] = (int)reader.ReadPackedUInt32();
			}
			return array;
		}

		public static short[] _ReadArrayInt16_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new short[0];
			}
			short[] array = new short[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = reader.ReadInt16();
			}
			return array;
		}

		public static string[] _ReadArrayString_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new string[0];
			}
			string[] array = new string[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = reader.ReadString();
			}
			return array;
		}

		public static NetworkInstanceId[] _ReadArrayNetworkInstanceId_None(NetworkReader reader)
		{
			int num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NetworkInstanceId[0];
			}
			NetworkInstanceId[] array = new NetworkInstanceId[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = reader.ReadNetworkId();
			}
			return array;
		}
	}
}
