// Stand-in for Unity's 2D physics: Collider2D (circle, box, polygon), Rigidbody2D, Collision2D, and the
// per-fixed-step world that moves bodies by velocity and sends the OnTrigger*2D / OnCollision*2D messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		// World-space shape, refreshed by Physics2DWorld each step: a circle, or a polygon (empty = no shape).
		internal bool _isCircle;
		internal Vector2 _center;
		internal float _radius;
		internal Vector2[] _pts = new Vector2[0];
		internal Vector2 _min, _max;
		internal Rigidbody2D _body;

		internal virtual void UpdateShape()
		{
			SetPolygon(new Vector2[0]);
		}

		internal void SetCircle(float localRadius)
		{
			Vector3 s = transform.lossyScale;
			_isCircle = true;
			_center = transform.position;
			_radius = localRadius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			_min = new Vector2(_center.x - _radius, _center.y - _radius);
			_max = new Vector2(_center.x + _radius, _center.y + _radius);
		}

		internal void SetPolygon(Vector2[] local)
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			Quaternion r = transform.rotation;
			_isCircle = false;
			if (_pts.Length != local.Length) {
				_pts = new Vector2[local.Length];
			}
			_min = new Vector2(float.MaxValue, float.MaxValue);
			_max = new Vector2(float.MinValue, float.MinValue);
			for (int i = 0; i < local.Length; i++) {
				Vector3 w = r * new Vector3(local[i].x * s.x, local[i].y * s.y, 0f);
				var v = new Vector2(p.x + w.x, p.y + w.y);
				_pts[i] = v;
				_min = new Vector2(Math.Min(_min.x, v.x), Math.Min(_min.y, v.y));
				_max = new Vector2(Math.Max(_max.x, v.x), Math.Max(_max.y, v.y));
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override void UpdateShape()
		{
			SetCircle(radius);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override void UpdateShape()
		{
			float x = size.x / 2f, y = size.y / 2f;
			SetPolygon(new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) });
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];

		internal override void UpdateShape()
		{
			SetPolygon(points);
		}
	}

	public class Rigidbody2D : Component
	{
		public bool simulated { get; set; } = true;
		public Vector2 velocity { get; set; }
		public Vector2 position { get { return transform.position; } }
		// how long the body has moved slower than the sleep tolerance
		internal float _slowFor;

		// Default force mode with mass 1: the force acts over one fixed step.
		public void AddForce(Vector2 force)
		{
			velocity += force * Time.fixedDeltaTime;
		}

		/// <summary>
		/// Sets the transform at once, keeping z. Unity instead moves the body to this position
		/// during the next physics step.
		/// </summary>
		public void MovePosition(Vector2 position)
		{
			transform.position = new Vector3(position.x, position.y, transform.position.z);
		}
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D other)
		{
			collider = other;
			gameObject = other._body != null ? other._body.gameObject : other.gameObject;
		}

		public Collider2D collider { get; }
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
	}

	internal static class Physics2DWorld
	{
		class Contact
		{
			public long Key;
			public Collider2D A, B;
			public bool Trigger;
		}

		static List<Contact> _contacts = new List<Contact>();
		static HashSet<long> _keys = new HashSet<long>();

		internal static void Step(float fixedDeltaTime)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) {
				Vector2 v = body.velocity;
				// as in Box2D, a body slower than 0.01 for half a second falls asleep and stops
				body._slowFor = v.x * v.x + v.y * v.y <= 0.01f * 0.01f ? body._slowFor + fixedDeltaTime : 0f;
				if (body._slowFor >= 0.5f) {
					body.velocity = v = Vector2.zero;
				}
				// Bodies move by velocity alone, with no gravity, drag or mass. The contacts found
				// below only send messages and never push bodies apart. Unity, by contrast,
				// applies gravity and separates colliding non-trigger colliders.
				if (body.simulated && (v.x != 0f || v.y != 0f)) {
					Vector3 p = body.transform.position;
					body.transform.position = new Vector3(p.x + v.x * fixedDeltaTime, p.y + v.y * fixedDeltaTime, p.z);
				}
			}

			var live = new List<Collider2D>();
			foreach (var c in Object.FindObjectsOfType<Collider2D>()) {
				if (!c.enabled) {
					continue;
				}
				c._body = c.attachedRigidbody;
				// A collider on a body that is not simulated is out of the world.
				if (c._body != null && !c._body.simulated) {
					continue;
				}
				c.UpdateShape();
				live.Add(c);
			}
			live.Sort((x, y) => x.GetInstanceID().CompareTo(y.GetInstanceID()));

			var contacts = new List<Contact>();
			var keys = new HashSet<long>();
			for (int i = 0; i < live.Count; i++) {
				Collider2D a = live[i];
				for (int j = i + 1; j < live.Count; j++) {
					Collider2D b = live[j];
					// Needs a body on one side; two colliders of one body never touch.
					if (ReferenceEquals(a._body, b._body)) {
						continue;
					}
					if (a._max.x < b._min.x || b._max.x < a._min.x || a._max.y < b._min.y || b._max.y < a._min.y || !Overlap(a, b)) {
						continue;
					}
					long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
					contacts.Add(new Contact { Key = key, A = a, B = b, Trigger = a.isTrigger || b.isTrigger });
					keys.Add(key);
				}
			}

			var old = _contacts;
			var oldKeys = _keys;
			_contacts = contacts;
			_keys = keys;
			foreach (var c in old) {
				if (!keys.Contains(c.Key)) {
					Send(c, c.Trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
				}
			}
			foreach (var c in contacts) {
				bool stay = oldKeys.Contains(c.Key);
				Send(c, c.Trigger ? (stay ? "OnTriggerStay2D" : "OnTriggerEnter2D") : (stay ? "OnCollisionStay2D" : "OnCollisionEnter2D"));
			}
		}

		internal static void Clear()
		{
			_contacts.Clear();
			_keys.Clear();
		}

		static void Send(Contact c, string message)
		{
			SendTo(c.A, c.B, message, c.Trigger);
			SendTo(c.B, c.A, message, c.Trigger);
		}

		// Both the collider's object and its body's object (when different) get the message; destroyed ones are skipped.
		static void SendTo(Collider2D self, Collider2D other, string message, bool trigger)
		{
			if (self == null) {
				return;
			}
			object arg = trigger ? (object)other : new Collision2D(other);
			self.gameObject.SendToScripts(message, arg);
			if (self._body != null && self._body.gameObject != self.gameObject) {
				self._body.gameObject.SendToScripts(message, arg);
			}
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a._isCircle && b._isCircle) {
				float dx = a._center.x - b._center.x, dy = a._center.y - b._center.y, r = a._radius + b._radius;
				return dx * dx + dy * dy <= r * r;
			}
			if (a._isCircle) {
				return CirclePolygon(a._center, a._radius, b._pts);
			}
			if (b._isCircle) {
				return CirclePolygon(b._center, b._radius, a._pts);
			}
			Vector2[] p = a._pts, q = b._pts;
			if (p.Length == 0 || q.Length == 0) {
				return false;
			}
			for (int i = 0, j = p.Length - 1; i < p.Length; j = i++) {
				for (int k = 0, l = q.Length - 1; k < q.Length; l = k++) {
					if (Cross(p[j], p[i], q[l]) * Cross(p[j], p[i], q[k]) <= 0f && Cross(q[l], q[k], p[j]) * Cross(q[l], q[k], p[i]) <= 0f) {
						return true;
					}
				}
			}
			return Inside(p[0], q) || Inside(q[0], p);
		}

		static bool CirclePolygon(Vector2 c, float r, Vector2[] p)
		{
			if (p.Length == 0) {
				return false;
			}
			if (Inside(c, p)) {
				return true;
			}
			for (int i = 0, j = p.Length - 1; i < p.Length; j = i++) {
				float ex = p[i].x - p[j].x, ey = p[i].y - p[j].y, len = ex * ex + ey * ey;
				float t = len > 0f ? Math.Clamp(((c.x - p[j].x) * ex + (c.y - p[j].y) * ey) / len, 0f, 1f) : 0f;
				float dx = p[j].x + ex * t - c.x, dy = p[j].y + ey * t - c.y;
				if (dx * dx + dy * dy <= r * r) {
					return true;
				}
			}
			return false;
		}

		static float Cross(Vector2 o, Vector2 a, Vector2 b)
		{
			return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
		}

		// Even-odd rule, so concave outlines work too.
		static bool Inside(Vector2 pt, Vector2[] p)
		{
			bool inside = false;
			for (int i = 0, j = p.Length - 1; i < p.Length; j = i++) {
				if ((p[i].y > pt.y) != (p[j].y > pt.y) && pt.x < (p[j].x - p[i].x) * (pt.y - p[i].y) / (p[j].y - p[i].y) + p[i].x) {
					inside = !inside;
				}
			}
			return inside;
		}
	}
}
