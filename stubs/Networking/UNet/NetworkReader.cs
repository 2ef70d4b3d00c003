// Stand-in for UNet's UnityEngine.Networking.NetworkReader: reads back, in order, what a NetworkWriter wrote.
using System;
using System.Text;

namespace UnityEngine.Networking
{
	public class NetworkReader
	{
		private byte[] m_Buffer;
		private int m_Pos;

		public NetworkReader(NetworkWriter writer)
		{
			m_Buffer = writer.ToArray();
		}

		private int Take(int count)
		{
			if (m_Pos + count > m_Buffer.Length)
			{
				throw new IndexOutOfRangeException("NetworkReader: read past the end of the buffer (" + m_Buffer.Length + " bytes)");
			}
			int start = m_Pos;
			m_Pos += count;
			return start;
		}

		public uint ReadPackedUInt32()
		{
			return (uint)ReadPackedUInt64();
		}

		/// <summary>
		/// Reads seven bits per byte, low bits first, while the high bit is set, as this stub's
		/// writer writes them; UNet's own packed format differs (values up to 240 in one byte,
		/// larger ones led by a size byte).
		/// </summary>
		public ulong ReadPackedUInt64()
		{
			ulong value = 0;
			int shift = 0;
			while (true)
			{
				byte b = ReadByte();
				value |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
				{
					return value;
				}
				shift += 7;
			}
		}

		public byte ReadByte()
		{
			return m_Buffer[Take(1)];
		}

		public short ReadInt16()
		{
			return BitConverter.ToInt16(m_Buffer, Take(2));
		}

		public ushort ReadUInt16()
		{
			return BitConverter.ToUInt16(m_Buffer, Take(2));
		}

		public float ReadSingle()
		{
			return BitConverter.ToSingle(m_Buffer, Take(4));
		}

		public bool ReadBoolean()
		{
			return m_Buffer[Take(1)] != 0;
		}

		public string ReadString()
		{
			ushort count = ReadUInt16();
			if (count == 0)
			{
				return string.Empty;
			}
			return Encoding.UTF8.GetString(m_Buffer, Take(count), count);
		}

		public byte[] ReadBytesAndSize()
		{
			ushort count = ReadUInt16();
			byte[] result = new byte[count];
			Array.Copy(m_Buffer, Take(count), result, 0, count);
			return result;
		}

		public Vector2 ReadVector2()
		{
			float x = ReadSingle();
			float y = ReadSingle();
			return new Vector2(x, y);
		}

		public Vector3 ReadVector3()
		{
			float x = ReadSingle();
			float y = ReadSingle();
			float z = ReadSingle();
			return new Vector3(x, y, z);
		}

		public Color ReadColor()
		{
			float r = ReadSingle();
			float g = ReadSingle();
			float b = ReadSingle();
			float a = ReadSingle();
			return new Color(r, g, b, a);
		}

		public Quaternion ReadQuaternion()
		{
			float x = ReadSingle();
			float y = ReadSingle();
			float z = ReadSingle();
			float w = ReadSingle();
			return new Quaternion(x, y, z, w);
		}

		public NetworkInstanceId ReadNetworkId()
		{
			return new NetworkInstanceId(ReadPackedUInt32());
		}

	}
}
