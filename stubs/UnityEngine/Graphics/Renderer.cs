// Stand-in for Unity's UnityEngine.Renderer: keeps its enabled flag, materials and sorting; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		public Material sharedMaterial;

		public string sortingLayerName = "Default";

		private Material instanceMaterial;

		public Material material
		{
			get
			{
				if (instanceMaterial == null || instanceMaterial != sharedMaterial)
				{
					instanceMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
					sharedMaterial = instanceMaterial;
				}
				return instanceMaterial;
			}
			set
			{
				instanceMaterial = value;
				sharedMaterial = value;
			}
		}

		protected virtual Vector3 localSize
		{
			// Every renderer measures a fixed 1 by 1 by 0 before scaling in this stub, while Unity
			// takes a renderer's bounds from its mesh or sprite.
			get { return new Vector3(1f, 1f, 0f); }
		}

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 size = localSize;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)));
			}
		}
	}
}
