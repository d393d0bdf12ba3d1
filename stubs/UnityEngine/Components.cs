// Stand-in for the Unity engine's built-in components, immediate-mode GUI, assets and attributes:
// a plain version that lets the game's scripts run. Not Unity itself; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A perspective camera; the main one is the active camera tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = transform.rotation.Unrotate(position - transform.position);
			var height = local.z * (float)Math.Tan(fieldOfView / 2 * Mathf.Deg2Rad);
			var width = height * Screen.width / Screen.height;
			return new Vector3(0.5f + local.x / width / 2, 0.5f + local.y / height / 2, local.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
		public float drag, angularDrag;
		public bool freezeRotation;
	}

	/// <summary>A sphere of the given radius around its object.</summary>
	public class Collider : Component
	{
		public float radius = 1f;
		public bool isTrigger;
	}

	/// <summary>Moves its object over a flat ground at height 0.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			var position = transform.position + motion;
			isGrounded = position.y <= 0;
			if (isGrounded)
				position.y = 0;
			transform.position = position;
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute, playOnAwake = true, loop;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class CanvasRenderer : Component
	{
		float alpha = 1f;

		public void SetAlpha(float value) => alpha = value;

		public float GetAlpha() => alpha;
	}

	/// <summary>Moves its object straight toward the destination over the ground, after the scripts'
	/// Update. A path asked for is ready the frame after; till then the old one is kept.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		public bool autoBraking = true;
		Vector3? target, asked;
		int askedFrame;

		public Vector3 destination
		{
			get => asked ?? target ?? transform.position;
			set
			{
				if (asked == null)
					askedFrame = Time.frameCount;
				asked = value;
			}
		}

		public bool pathPending => asked != null;

		public float remainingDistance => target == null ? 0 : Flat(target.Value - transform.position).magnitude;

		public void ResetPath() => target = asked = null;

		static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

		void LateUpdate()
		{
			if (asked != null && Time.frameCount > askedFrame)
				(target, asked) = (asked, null);
			if (target == null)
				return;
			var step = speed * Time.deltaTime;
			var way = Flat(target.Value - transform.position);
			transform.position += way.magnitude <= step ? way : way * (step / way.magnitude);
		}
	}

	public class GUIStyle
	{
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	/// <summary>Immediate-mode GUI: what is drawn each frame is kept, in screen coordinates, in Drawn.</summary>
	public static class GUI
	{
		public static int depth;
		public static readonly List<string> Drawn = new List<string>();
		static readonly Stack<Rect> groups = new Stack<Rect>();
		static (float x, float y, int frame) click = (0, 0, -1);

		/// <summary>The host's click at a screen point, seen in the next frame.</summary>
		public static void Click(float x, float y) => click = (x, y, Time.frameCount + 1);

		static Rect OnScreen(Rect r) => groups.Count == 0 ? r : new Rect(groups.Peek().x + r.x, groups.Peek().y + r.y, r.width, r.height);

		static Rect Draw(string what, Rect position)
		{
			var onScreen = OnScreen(position);
			Drawn.Add(what + " " + onScreen);
			return onScreen;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var r = Draw("Button", position);
			var hit = click.frame == Time.frameCount && click.x >= r.x && click.x < r.x + r.width && click.y >= r.y && click.y < r.y + r.height;
			if (hit)
				click.frame = -1;
			return hit;
		}

		public static void BeginGroup(Rect position) => groups.Push(OnScreen(position));

		public static void BeginGroup(Rect position, GUIStyle style) => BeginGroup(position);

		public static void EndGroup() => groups.Pop();

		public static void Box(Rect position, string text) => Draw("Box", position);

		public static void DrawTexture(Rect position, Texture image) => Draw("Texture " + image?.name, position);
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
