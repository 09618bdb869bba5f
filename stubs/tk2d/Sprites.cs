// Stand-in for the 2D toolkit's sprites (tk2d): a sprite's colour and id, and an animator that plays
// named clips from the library the scene gives it, frame by frame.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;
	public int SortingOrder;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationClip
{
	public string name;
	public int frames;
	public float fps;
	public bool loop;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public List<tk2dSpriteAnimationClip> library = new List<tk2dSpriteAnimationClip>();
	tk2dSpriteAnimationClip current;
	float clipTime;

	public bool Playing { get; private set; }
	public int CurrentFrame { get; private set; }
	public tk2dBaseSprite Sprite => GetComponent<tk2dBaseSprite>();

	public void Play(string name)
	{
		if (Playing && current != null && current.name == name)
			return;
		current = library.Find(c => c.name == name);
		clipTime = 0;
		CurrentFrame = 0;
		Playing = current != null;
	}

	public bool IsPlaying(string name) => Playing && current != null && current.name == name;

	public void Stop() => Playing = false;

	public void StopAndResetFrame()
	{
		Playing = false;
		CurrentFrame = 0;
	}

	public void SetFrame(int frame) => CurrentFrame = frame;

	/// <summary>A looping clip wraps around; a clip played once stops after its last frame.</summary>
	void Update()
	{
		if (!Playing)
			return;
		clipTime += Time.deltaTime;
		int frame = (int)(clipTime * current.fps);
		if (frame >= current.frames && !current.loop)
		{
			CurrentFrame = current.frames - 1;
			Playing = false;
		}
		else
			CurrentFrame = frame % current.frames;
	}
}
