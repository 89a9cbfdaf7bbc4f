// Stand-in for 2D Toolkit's sprites, animator, text mesh and camera (tk2dSprite, tk2dClippedSprite, tk2dSpriteAnimator,
// tk2dSpriteAnimation, tk2dTextMesh, tk2dCamera). Nothing is drawn: a clip is a blank placeholder that plays for one
// frame unless the host gives it a length, so the scripts that wait on it go on.
using UnityEngine;

public class tk2dSprite : Behaviour
{
	public bool FlipX { get; set; }
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect { get; set; } = new Rect(0, 0, 1, 1);
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimation : Object { }

public class tk2dSpriteAnimator : Behaviour
{
	// How long a clip of that name plays, in seconds, where the host gives it a length.
	public static readonly System.Collections.Generic.Dictionary<string, float> ClipLengths = new System.Collections.Generic.Dictionary<string, float>();

	float endTime;

	public tk2dSpriteAnimation Library { get; set; }
	public tk2dSpriteAnimationClip CurrentClip { get; private set; } = new tk2dSpriteAnimationClip { name = "" };

	bool Playing => Time.time < endTime;

	public void Play(string name)
	{
		if (CurrentClip.name == name && Playing) return;
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		endTime = Time.time + (ClipLengths.TryGetValue(name, out float length) ? length : Host.FrameTime);
	}

	public bool IsPlaying(string name) => CurrentClip.name == name && Playing;
}

public class tk2dTextMesh : Behaviour
{
	string _text = "";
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

public class tk2dCamera : Behaviour
{
	public float ZoomFactor { get; set; } = 1f;
}
