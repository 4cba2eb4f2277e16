// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites, text meshes and a sprite animator that plays
// a clip's frames in time and raises the clip's event. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 30;
	public int frames = 1;
	/// <summary>The frame that carries the clip's event; -1 for none.</summary>
	public int eventFrame = -1;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip;
	public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	bool playing;
	float clipTime;
	int frame;

	public bool IsPlaying(string name) { return playing && DefaultClip.name == name; }

	/// <summary>Plays the default clip from its first frame.</summary>
	public void Play()
	{
		playing = true;
		clipTime = 0;
		frame = -1;
	}

	void Update()
	{
		if (!playing)
			return;
		int now = (int)(clipTime * DefaultClip.fps);
		clipTime += Time.deltaTime;
		while (frame < now && frame < DefaultClip.frames - 1) {
			if (++frame == DefaultClip.eventFrame && AnimationEventTriggered != null)
				AnimationEventTriggered(this, DefaultClip, frame);
		}
		playing = now < DefaultClip.frames;
	}
}
