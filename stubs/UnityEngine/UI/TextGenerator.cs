// Stand-in for Unity's UnityEngine.TextGenerator and UILineInfo: the lines of a text, broken at its newlines (no wrapping).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct UILineInfo
	{
		public int startCharIdx;
	}

	public class TextGenerator
	{
		public IList<UILineInfo> lines = new List<UILineInfo>();

		internal TextGenerator(string text)
		{
			int start = 0;
			string s = text ?? string.Empty;
			while (true)
			{
				UILineInfo line = default(UILineInfo);
				line.startCharIdx = start;
				lines.Add(line);
				int next = s.IndexOf('\n', start);
				if (next < 0)
				{
					break;
				}
				start = next + 1;
			}
		}
	}
}
