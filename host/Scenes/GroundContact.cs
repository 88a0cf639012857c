// A stand-in for the one part of Unity's 2D collision response the hazard and platformer levels
// need: a falling body (gravity on) comes to rest on top of the solid ground it falls into. The
// engine's physics moves bodies and reports overlaps but never stops them, so this runs after each
// physics step (in Update) on the body that carries it, and leaves it a hair above the ground, where
// Unity's contact offset leaves it (a Carrrier carries only what lies above its top). Nothing else of collision is imitated.
using UnityEngine;

namespace GameHost
{
	public class GroundContact : MonoBehaviour
	{
		/// <summary>What counts as ground (solid, non-trigger colliders on these layers).</summary>
		public LayerMask ground;

		const float Skin = 0.001f;

		void Update()
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			Collider2D own = GetComponent<Collider2D>();
			if (body == null || own == null || !own.enabled || body.isKinematic || body.velocity.y > 0f)
			{
				return;
			}
			Bounds b = own.bounds;
			foreach (Collider2D c in Physics2D.OverlapAreaAll(b.min, b.max, ground.value))
			{
				if (c == own || c.isTrigger || c.gameObject == gameObject)
				{
					continue;
				}
				Bounds g = c.bounds;
				// Resting on top: the body's centre is above the ground's top and its bottom sank in.
				if (b.center.y > g.max.y && b.min.y < g.max.y)
				{
					transform.position += new Vector3(0f, g.max.y + Skin - b.min.y, 0f);
					body.velocity = new Vector2(body.velocity.x, 0f);
					b = own.bounds;
				}
			}
		}
	}
}
