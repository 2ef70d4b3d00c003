// Stand-in for Unity's UnityEngine.LayerMask: a bit mask of layers, with Unity's built-in layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		private int m_Mask;

		/// <summary>
		/// Only Unity's built-in layers are known here, so NameToLayer gives -1 for any user layer;
		/// Unity also reads layers 8 to 31 from the project settings.
		/// </summary>
		private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.m_Mask = intVal;
			return m;
		}

		public static string LayerToName(int layer)
		{
			if (layer >= 0 && layer < s_Names.Length)
				return s_Names[layer];
			return "";
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < s_Names.Length; i++)
				if (s_Names[i].Length > 0 && s_Names[i] == layerName)
					return i;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l != -1)
					mask |= 1 << l;
			}
			return mask;
		}
	}
}
