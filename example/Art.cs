/*
 * What a scene file would hold, in code: objects, texts, buttons, toggles, lists, sprites and
 * sounds, with blank placeholder art (a sprite is a list of names, a clip a length in seconds).
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public static class Art
{
	public static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		return go;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static Camera MainCamera(Vector3 position)
	{
		GameObject go = Obj("Main Camera", null, position);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	public static SpriteText Text(string name, Transform parent, string text)
	{
		SpriteText t = Obj(name, parent).AddComponent<SpriteText>();
		t.text = text;
		return t;
	}

	public static T Control<T>(string name, Transform parent, MonoBehaviour script, string method) where T : UIControl
	{
		T c = Obj(name, parent).AddComponent<T>();
		c.scriptWithMethodToInvoke = script;
		c.methodToInvoke = method;
		return c;
	}

	public static UIButton Button(string name, Transform parent, MonoBehaviour script, string method)
	{
		return Control<UIButton>(name, parent, script, method);
	}

	public static UIStateToggleBtn Toggle(string name, Transform parent, MonoBehaviour script, string method, params string[] states)
	{
		UIStateToggleBtn t = Control<UIStateToggleBtn>(name, parent, script, method);
		t.states = states;
		return t;
	}

	public static UIScrollList List(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<UIScrollList>();
	}

	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	public static AudioSource Sound(GameObject go, float seconds)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = Clip(go.name + "Clip", seconds);
		return a;
	}

	public static tk2dSprite Sprite(GameObject go, params string[] names)
	{
		tk2dSprite s = go.AddComponent<tk2dSprite>();
		s.spriteNames = new List<string>(names);
		return s;
	}

	/// <summary>An animated sprite with one-shot clips of the given names (a name ending in
	/// "~" loops).</summary>
	public static tk2dAnimatedSprite Anim(GameObject go, params string[] clips)
	{
		tk2dAnimatedSprite s = go.AddComponent<tk2dAnimatedSprite>();
		foreach (string clip in clips)
		{
			bool loop = clip.EndsWith("~");
			s.clips.Add(new tk2dClip { name = clip.TrimEnd('~'), frames = 6, fps = 15f, loop = loop });
		}
		return s;
	}

	/// <summary>A placeholder mesh of the given width (what the editor measures) with a box
	/// collider of the same size.</summary>
	public static void Block(GameObject go, float width, float height)
	{
		go.AddComponent<MeshRenderer>();
		MeshFilter mf = go.AddComponent<MeshFilter>();
		mf.mesh = new Mesh();
		mf.mesh.bounds = new Bounds(Vector3.zero, new Vector3(width, height, 1f));
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1f);
	}

	public static FsmInt Int(string name)
	{
		return new FsmInt { Name = name };
	}

	public static FsmFloat Float(string name)
	{
		return new FsmFloat { Name = name };
	}

	public static FsmGameObject GameObjectVar(string name)
	{
		return new FsmGameObject { Name = name };
	}
}
