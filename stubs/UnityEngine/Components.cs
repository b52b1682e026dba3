// Stand-in for Unity's built-in components (renderers, text, camera, animator, audio, 2D colliders and bodies)
// and the UI Text and Image, holding the state the game's scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingLayerID;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = new Color(1f, 1f, 1f);
	}

	public class CanvasRenderer : Component { }

	public class MeshCollider : Component { }

	/// <summary>Orthographic only; the world point at the screen centre is the camera's position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
		public static Camera main {
			get {
				Camera first = null;
				foreach (GameObject go in Engine.Objects) {
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.activeInHierarchy) {
						if (go.tag == "MainCamera") {
							return camera;
						}
						first = first ?? camera;
					}
				}
				return first;
			}
		}

		private float unitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen) {
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (screen.x - Screen.width / 2f) * unitsPerPixel,
				eye.y + (screen.y - Screen.height / 2f) * unitsPerPixel, eye.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world) {
			Vector3 eye = transform.position;
			return new Vector3((world.x - eye.x) / unitsPerPixel + Screen.width / 2f,
				(world.y - eye.y) / unitsPerPixel + Screen.height / 2f, world.z - eye.z);
		}
	}

	/// <summary>Remembers the parameters set and every trigger fired.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] private Dictionary<string, int> integers = new Dictionary<string, int>();
		[NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] public List<string> triggers = new List<string>();

		/// <summary>
		/// Any name is kept here, whereas Unity ignores, with a warning, a parameter its controller
		/// does not define.
		/// </summary>
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized] private bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Empty here: nothing plays and isPlaying stays as it was, whereas Unity plays the clip
		/// once.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>Axis-aligned: size x world scale, centred at position + offset x world scale.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		internal Rect bounds {
			get {
				Vector3 scale = transform.lossyScale;
				Vector3 at = transform.position;
				float width = Math.Abs(size.x * scale.x);
				float height = Math.Abs(size.y * scale.y);
				return new Rect(at.x + offset.x * scale.x - width / 2f, at.y + offset.y * scale.y - height / 2f, width, height);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		[NonSerialized] internal float fallSpeed;
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public bool supportRichText;
		public string text = string.Empty;
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
		public TextAnchor alignment;
		public HorizontalWrapMode horizontalOverflow;
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
