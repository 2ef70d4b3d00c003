// Stand-in for Unity's UnityEngine.ParticleSystem: keeps its module values; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			internal ParticleSystem system;

			public bool enabled
			{
				get { return system.emissionEnabled; }
				set { system.emissionEnabled = value; }
			}

			public float rateOverTime
			{
				get { return system.emissionRate; }
				set { system.emissionRate = value; }
			}
		}

		public struct MainModule
		{
			internal ParticleSystem system;

			public float duration
			{
				get { return system.mainDuration; }
				set { system.mainDuration = value; }
			}
		}

		public struct ShapeModule
		{
			internal ParticleSystem system;

			public float length
			{
				get { return system.shapeLength; }
				set { system.shapeLength = value; }
			}
		}

		public float emissionRate = 10f;

		private bool emissionEnabled = true;

		private float mainDuration = 5f;

		private float shapeLength = 5f;

		public EmissionModule emission
		{
			get { return new EmissionModule { system = this }; }
		}

		public MainModule main
		{
			get { return new MainModule { system = this }; }
		}

		public ShapeModule shape
		{
			get { return new ShapeModule { system = this }; }
		}

		/// <summary>
		/// Play, Pause and Stop are empty here, unlike Unity, where they start, pause and stop the
		/// simulation.
		/// </summary>
		public void Play()
		{
		}

		public void Pause()
		{
		}

		public void Stop()
		{
		}
	}
}
