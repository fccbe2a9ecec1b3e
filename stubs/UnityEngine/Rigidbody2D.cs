// Stands in for the Unity engine: Rigidbody2D. On each fixed step a body that is not kinematic turns by its
// angular velocity (degrees a second), slowed by its angular drag, and turns its transform about z; a kinematic
// body stays where its transform puts it.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		bool kinematic;
		float rotationValue;

		Rigidbody2D() { bodies.Add(this); }

		public float angularVelocity { get; set; }
		public float angularDrag { get; set; } = 0.05f;

		public bool isKinematic
		{
			get { return kinematic; }
			set
			{
				if (kinematic && !value)
					rotationValue = transform.eulerAngles.z;
				kinematic = value;
			}
		}

		public float rotation
		{
			get { return kinematic ? transform.eulerAngles.z : rotationValue; }
		}

		public void MoveRotation(float angle)
		{
			rotationValue = angle;
			transform.rotation = Quaternion.Euler(0f, 0f, angle);
		}

		/// <summary>The physics step, after the scripts' FixedUpdate.</summary>
		internal static void Simulate(float dt)
		{
			bodies.RemoveAll(b => b.destroyed);
			foreach (var body in bodies.ToArray())
				if (!body.kinematic && body.gameObject.activeInHierarchy)
				{
					body.angularVelocity *= 1f / (1f + dt * body.angularDrag);
					body.MoveRotation(body.rotationValue + body.angularVelocity * dt);
				}
		}
	}
}
