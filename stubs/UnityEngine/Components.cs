// Stand-in for the Unity engine's drawing and sound components: Renderer, MeshRenderer, Material, TextMesh,
// AudioSource, AudioClip, Camera. Nothing is drawn or heard: they keep their values, and the host reports
// each new text and each clip played.
namespace UnityEngine
{
	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material { name = "Default" };
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		string _text = "";
		public Color color { get; set; }
		public int fontSize { get; set; }
		public string text
		{
			get => _text;
			set
			{
				Host.NewText(this, _text, value);
				_text = value;
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;

		public void Play()
		{
			if (clip != null) Host.Report("sound " + name + ": " + clip.name);
		}
		public void Stop() { }
		public void PlayOneShot(AudioClip shot)
		{
			if (shot != null) Host.Report("sound " + name + ": " + shot.name);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (var c in Object.FindAll<Camera>())
					if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		// A screen point on the ray that goes straight into the scene through this camera's view, 100 pixels a unit.
		public Ray ScreenPointToRay(Vector3 point) =>
			new Ray(transform.position + new Vector3(point.x / 100f, point.y / 100f, 0f), new Vector3(0, 0, 1));
	}
}
