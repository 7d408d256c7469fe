// Stand-in for the Unity engine: the built-in components the scripts use (camera, renderer, 2D physics,
// animator, text, GUI elements, sound). They hold state for the host; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float aspect { get { return (float) Screen.width / Screen.height; } }

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera cam in FindObjectsOfType<Camera>())
					if (cam.gameObject.tag == "MainCamera") return cam;
				return null;
			}
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		/// <summary>For the host: the sprite's size in world units, before localScale.</summary>
		public Vector2 size = new Vector2(1, 1);
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public bool isVisible { get; internal set; }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return renderer.bounds; } }
	}

	public class BoxCollider2D : Collider2D
	{
		/// <summary>The box's size before localScale; zero takes the sprite's size.</summary>
		public Vector2 size;

		public override Bounds bounds
		{
			get
			{
				if (size.x == 0 && size.y == 0) return base.bounds;
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
			}
		}
	}

	public static class Physics2D
	{
		/// <summary>The first active collider on a layer of the mask that the circle touches, else null.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			Bounds circle = new Bounds(point, new Vector3(radius * 2, radius * 2, 0));
			foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
				if ((layerMask & (1 << col.gameObject.layer)) != 0 && col.bounds.Intersects(circle)) return col;
			return null;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIElement : Behaviour {}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class GUITexture : GUIElement
	{
		/// <summary>Screen pixels, origin at the bottom left.</summary>
		public Rect pixelInset;
		public Texture texture;
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		/// <summary>For the host: every clip played, in order.</summary>
		public List<AudioClip> played { get; } = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}
}
