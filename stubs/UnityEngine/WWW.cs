// Stand-in for Unity's UnityEngine.WWW: reads file:// addresses from disk; other addresses fail as with no network.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public string url;

		public string error;

		public byte[] bytes;

		/// <summary>
		/// The file is read at once, so the object is finished when the constructor returns,
		/// whereas Unity's WWW loads in the background.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				if (File.Exists(path))
				{
					bytes = File.ReadAllBytes(path);
				}
				else
				{
					error = "Couldn't open file " + path;
				}
			}
			else
			{
				error = "Cannot resolve destination host";
			}
		}

		public string text
		{
			get { return bytes != null ? System.Text.Encoding.UTF8.GetString(bytes) : string.Empty; }
		}

		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			AudioClip clip = new AudioClip();
			clip.name = Path.GetFileNameWithoutExtension(url);
			if (audioType == AudioType.WAV && bytes != null && bytes.Length >= 44)
			{
				int channels = BitConverter.ToInt16(bytes, 22);
				int sampleRate = BitConverter.ToInt32(bytes, 24);
				int bitsPerSample = BitConverter.ToInt16(bytes, 34);
				int bytesPerSecond = sampleRate * channels * bitsPerSample / 8;
				if (bytesPerSecond > 0)
				{
					clip.length = (float)(bytes.Length - 44) / bytesPerSecond;
				}
			}
			return clip;
		}

		public override bool keepWaiting
		{
			get { return false; }
		}
	}
}
