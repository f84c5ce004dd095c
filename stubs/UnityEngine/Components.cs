// Stand-in for the Unity engine (UnityEngine), which can't run here: its built-in components and
// assets. Physics takes every collider as a sphere of radius 0.5; what would be drawn or played
// is recorded instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Physics reads Engine.Active, so only enabled colliders on active objects count. Raycast
	/// keeps the nearest sphere ahead of the origin within maxDistance and on a layer in the mask.
	/// OverlapSphere returns every collider whose centre lies closer than radius plus 0.5.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>The force is added to the velocity, as for a mass of 1.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity = velocity + force;
	}

	public static class Physics
	{
		internal static List<Collider> Colliders() =>
			Engine.Active<Collider>().Where(c => c.enabled).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			var d = direction.normalized;
			foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				var toOrigin = origin - c.transform.position;
				float b = Vector3.Dot(toOrigin, d), q = Vector3.Dot(toOrigin, toOrigin) - 0.25f;
				if (q < 0 || b > 0 || b * b < q)
					continue;
				float t = -b - (float)Math.Sqrt(b * b - q);
				if (t > maxDistance || (hitInfo.collider != null && t >= hitInfo.distance))
					continue;
				var point = origin + d * t;
				hitInfo = new RaycastHit { point = point, normal = (point - c.transform.position).normalized, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, -1);

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => (c.transform.position - position).magnitude < radius + 0.5f).ToArray();
	}

	public class Camera : Behaviour
	{
		public static Camera current;
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60;

		public static Camera main =>
			Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		public int pixelWidth => Screen.width;

		public int pixelHeight => Screen.height;

		Vector3 Local(Vector3 screen, float depth)
		{
			float half = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3((screen.x / pixelWidth * 2 - 1) * half * pixelWidth / pixelHeight, (screen.y / pixelHeight * 2 - 1) * half, depth);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * Local(position, position.z);

		public Ray ScreenPointToRay(Vector3 pos) => orthographic
			? new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0)), transform.TransformDirection(Vector3.forward))
			: new Ray(transform.position, transform.rotation * Local(pos, 1));
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();

		public void Play() => played.Add(clip);

		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class AudioClip : Object { }

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Animator : Behaviour { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
