/*
 * Stand-in for the 2D Toolkit plugin, written from the game's calls: a sprite shows one of the
 * names of its sprite list (spriteId, GetSpriteIdByName, color); an animated sprite plays named
 * clips frame by frame in scaled time and calls animationCompleteDelegate when a clip that does
 * not loop ends. The sprite and clip lists are blank placeholder art that a scene gives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
	public int spriteId;
	public Color color = Color.white;

	public int GetSpriteIdByName(string name)
	{
		int id = spriteNames.IndexOf(name);
		if (id < 0)
		{
			Debug.LogError("tk2dSprite " + this.name + ": no sprite named " + name);
			return 0;
		}
		return id;
	}
}

[Serializable]
public class tk2dClip
{
	public string name;
	public int frames = 1;
	public float fps = 10f;
	public bool loop;
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public List<tk2dClip> clips = new List<tk2dClip>();
	public AnimationCompleteDelegate animationCompleteDelegate;
	int clipId = -1;
	float clipTime;
	bool playing;

	public string CurrentClipName
	{
		get { return clipId >= 0 ? clips[clipId].name : string.Empty; }
	}

	public void Play(string name)
	{
		clipId = clips.FindIndex(c => c.name == name);
		if (clipId < 0)
		{
			Debug.LogError("tk2dAnimatedSprite " + this.name + ": no clip named " + name);
			playing = false;
			return;
		}
		clipTime = 0f;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	public void SetFrame(int currFrame)
	{
		if (clipId >= 0)
		{
			clipTime = currFrame / clips[clipId].fps;
		}
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		tk2dClip clip = clips[clipId];
		clipTime += Time.deltaTime;
		if (clip.loop || clipTime * clip.fps < clip.frames)
		{
			return;
		}
		playing = false;
		if (animationCompleteDelegate != null)
		{
			animationCompleteDelegate(this, clipId);
		}
	}
}
