// Stand-in for UNet's UnityEngine.Networking.NetworkWriter: writes values into a byte buffer that NetworkReader reads back.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
	public class NetworkWriter
	{
		private List<byte> m_Buffer = new List<byte>();

		public byte[] ToArray()
		{
			return m_Buffer.ToArray();
		}

		public void WritePackedUInt32(uint value)
		{
			WritePackedUInt64(value);
		}

		/// <summary>
		/// Seven bits per byte, low first, high bit set on all but the last: 300 gives 0xAC then
		/// 0x02; UNet packs otherwise, with values up to 240 in one byte.
		/// </summary>
		public void WritePackedUInt64(ulong value)
		{
			while (value >= 0x80)
			{
				m_Buffer.Add((byte)(value | 0x80));
				value >>= 7;
			}
			m_Buffer.Add((byte)value);
		}

		public void Write(byte value)
		{
			m_Buffer.Add(value);
		}

		public void Write(short value)
		{
			m_Buffer.AddRange(BitConverter.GetBytes(value));
		}

		public void Write(ushort value)
		{
			m_Buffer.AddRange(BitConverter.GetBytes(value));
		}

		public void Write(float value)
		{
			m_Buffer.AddRange(BitConverter.GetBytes(value));
		}

		public void Write(bool value)
		{
			m_Buffer.Add((byte)(value ? 1 : 0));
		}

		public void Write(string value)
		{
			if (value == null)
			{
				Write((ushort)0);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			Write((ushort)bytes.Length);
			m_Buffer.AddRange(bytes);
		}

		public void WriteBytesAndSize(byte[] buffer, int count)
		{
			if (buffer == null || count == 0)
			{
				Write((ushort)0);
				return;
			}
			Write((ushort)count);
			for (int i = 0; i < count; i++)
			{
				m_Buffer.Add(buffer[i]);
			}
		}

		public void Write(Vector2 value)
		{
			Write(value.x);
			Write(value.y);
		}

		public void Write(Vector3 value)
		{
			Write(value.x);
			Write(value.y);
			Write(value.z);
		}

		public void Write(Color value)
		{
			Write(value.r);
			Write(value.g);
			Write(value.b);
			Write(value.a);
		}

		public void Write(Quaternion value)
		{
			Write(value.x);
			Write(value.y);
			Write(value.z);
			Write(value.w);
		}

		public void Write(NetworkInstanceId value)
		{
			WritePackedUInt32(value.Value);
		}

	}
}
