// Stand-in for Unity's UnityEngine.Rigidbody2D: a body that moves its transform by its velocity each fixed step (forces change the velocity; a dynamic body is pushed out of static solid colliders; no gravity).
namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		private Vector2 m_Velocity;
		private float m_AngularVelocity;
		private float m_Mass = 1f;
		private float m_Drag;
		private float m_AngularDrag = 0.05f;
		/// <summary>
		/// The gravity scale is only stored: Step adds no gravity, whereas Unity pulls a dynamic
		/// body by the global gravity times this scale.
		/// </summary>
		private float m_GravityScale = 1f;
		private bool m_Simulated = true;
		private bool m_FreezeRotation;
		private bool m_Sleeping;
		private RigidbodyType2D m_BodyType;
		private CollisionDetectionMode2D m_CollisionDetectionMode;
		private Vector2 m_Force;
		private float m_Torque;
		private bool m_HasMovePosition;
		private Vector2 m_MovePosition;
		private bool m_HasMoveRotation;
		private float m_MoveRotation;

		public Rigidbody2D()
		{
			Physics2D.Register(this);
		}

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; m_Sleeping = false; }
		}

		public float angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = value; }
		}

		public float mass
		{
			get { return m_Mass; }
			set { m_Mass = value > 0.0001f ? value : 0.0001f; }
		}

		public float drag
		{
			get { return m_Drag; }
			set { m_Drag = value; }
		}

		public float angularDrag
		{
			get { return m_AngularDrag; }
			set { m_AngularDrag = value; }
		}

		public float gravityScale
		{
			get { return m_GravityScale; }
			set { m_GravityScale = value; }
		}

		public bool simulated
		{
			get { return m_Simulated; }
			set { m_Simulated = value; }
		}

		public bool freezeRotation
		{
			get { return m_FreezeRotation; }
			set { m_FreezeRotation = value; }
		}

		public RigidbodyType2D bodyType
		{
			get { return m_BodyType; }
			set { m_BodyType = value; }
		}

		public bool isKinematic
		{
			get { return m_BodyType == RigidbodyType2D.Kinematic; }
			set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		public CollisionDetectionMode2D collisionDetectionMode
		{
			get { return m_CollisionDetectionMode; }
			set { m_CollisionDetectionMode = value; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
		}

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
		}

		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (m_BodyType != RigidbodyType2D.Dynamic)
				return;
			if (mode == ForceMode2D.Impulse)
				m_Velocity += force / m_Mass;
			else
				m_Force += force;
			m_Sleeping = false;
		}

		public void AddRelativeForce(Vector2 relativeForce)
		{
			AddRelativeForce(relativeForce, ForceMode2D.Force);
		}

		public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode)
		{
			AddForce(transform.TransformDirection(relativeForce), mode);
		}

		public void AddTorque(float torque)
		{
			AddTorque(torque, ForceMode2D.Force);
		}

		public void AddTorque(float torque, ForceMode2D mode)
		{
			if (m_BodyType != RigidbodyType2D.Dynamic)
				return;
			// An impulse torque is divided by mass here, while Unity divides it by the body's
			// rotational inertia.
			if (mode == ForceMode2D.Impulse)
				m_AngularVelocity += torque / m_Mass * Mathf.Rad2Deg;
			else
				m_Torque += torque;
		}

		public void MovePosition(Vector2 position)
		{
			m_HasMovePosition = true;
			m_MovePosition = position;
		}

		public void MoveRotation(float angle)
		{
			m_HasMoveRotation = true;
			m_MoveRotation = angle;
		}

		public void Sleep()
		{
			m_Sleeping = true;
		}

		public void WakeUp()
		{
			m_Sleeping = false;
		}

		public bool IsSleeping()
		{
			return m_Sleeping;
		}

		public bool IsAwake()
		{
			return !m_Sleeping;
		}

		internal void Step(float dt)
		{
			if (m_HasMovePosition)
			{
				m_HasMovePosition = false;
				position = m_MovePosition;
			}
			if (m_HasMoveRotation)
			{
				m_HasMoveRotation = false;
				rotation = m_MoveRotation;
			}
			if (m_BodyType == RigidbodyType2D.Static)
				return;
			if (m_BodyType == RigidbodyType2D.Dynamic)
			{
				m_Velocity += m_Force / m_Mass * dt;
				m_AngularVelocity += m_Torque / m_Mass * Mathf.Rad2Deg * dt;
				m_Velocity *= 1f / (1f + dt * m_Drag);
				m_AngularVelocity *= 1f / (1f + dt * m_AngularDrag);
			}
			m_Force = Vector2.zero;
			m_Torque = 0f;
			if (m_Sleeping)
				return;
			// A dynamic body moves in steps of at most 0.1, each pushed out of the walls, so that it goes into none nor through one.
			int steps = m_BodyType == RigidbodyType2D.Dynamic ? Mathf.Max(1, Mathf.CeilToInt(m_Velocity.magnitude * dt / 0.1f)) : 1;
			for (int i = 0; i < steps; i++)
			{
				if (m_Velocity.x != 0f || m_Velocity.y != 0f)
				{
					Vector3 p = transform.position;
					transform.position = new Vector3(p.x + m_Velocity.x * dt / steps, p.y + m_Velocity.y * dt / steps, p.z);
				}
				if (m_BodyType == RigidbodyType2D.Dynamic)
					Physics2D.PushOut(this);
			}
			if (m_AngularVelocity != 0f && !m_FreezeRotation)
				rotation = rotation + m_AngularVelocity * dt;
		}
	}
}
