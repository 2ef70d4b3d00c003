// Stand-in for Unity's UnityEngine.Material: a shader and the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;

		private Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}
}
