/*
 * The host: does the engine's part for the game's scripts. It registers the prefabs and the
 * scenes, loads the first scene, and runs typed commands, one a line (see README.md).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Drives the engine from text commands. Start prepares the prefabs and scene builders and starts
/// one scene; after that, each call to Execute parses a single line and acts on the objects in
/// EngineHost.SceneObjects. Most commands name their object through Find, and Show prints a report
/// of what is active. Execute catches any exception a command throws, prints it, and returns false
/// once quit is typed or EngineHost.QuitRequested is set.
/// </summary>
public class Host
{
	public const float Frame = 1f / 60f;

	public void Start(string scene)
	{
		EngineHost.Reset();
		// The prefabs are built before any scene is registered or started, since builders such as
		// EditorScene read them through Prefabs.Resource.
		EngineHost.Build(Prefabs.Register);
		MenuScenes.Register();
		GameScene.Register();
		EditorScene.Register();
		EngineHost.Start(scene);
	}

	/// <summary>Runs one command; false when the session ends.</summary>
	public bool Execute(string line)
	{
		// At most three words, the third keeping the rest of the line with its spaces: "fsm HERO
		// CurrentStones 2" gives "fsm", "HERO" and "CurrentStones 2".
		string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		// A missing word, a bad number or an unknown object throws inside this block and is only
		// printed, so one bad line does not end the session.
		try
		{
			switch (words[0])
			{
				case "quit":
					return false;
				case "load":
					Application.LoadLevel(words[1]);
					break;
				case "run":
					// Each step advances one Frame of 1/60 s, so "run 60" covers one second; a
					// quit request during the run stops it early.
					for (int i = int.Parse(words[1]); i > 0 && !EngineHost.QuitRequested; i--)
					{
						EngineHost.Step(Frame);
					}
					break;
				case "key":
					EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "axis":
					EngineHost.SetAxis(words[1], Number(words[2]));
					break;
				case "mouse":
					// The second and third numbers share words[2]; only its first part is used, so
					// "mouse 10 20 0" passes 10 and 20.
					string[] xy = words[2].Split(' ');
					EngineHost.PressMouse(Number(words[1]), Number(xy[0]));
					break;
				case "click":
					// Substring(6) drops "click " so a name containing spaces stays whole; the tap
					// carries the control's own whenToInvoke event.
					UIControl control = Find(line.Trim().Substring(6)).GetComponent<UIControl>();
					POINTER_INFO tap = new POINTER_INFO();
					tap.evt = control.whenToInvoke;
					control.OnInput(tap);
					break;
				case "type":
					// The text is optional: "type NameField" with nothing after it sets an empty
					// string.
					Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
					break;
				case "send":
					string[] call = words[2].Split(new char[] { ' ' }, 2);
					// The method gets the rest of the line as one string argument, or null when
					// there is none.
					Find(words[1]).SendMessage(call[0], call.Length > 1 ? call[1] : null);
					break;
				case "fsm":
					string[] variable = words[2].Split(new char[] { ' ' }, 2);
					SetFsmVariable(Find(words[1]), variable[0], variable[1]);
					break;
				case "focus":
					Broadcast("OnApplicationFocus", bool.Parse(words[1]));
					break;
				case "pause":
					Broadcast("OnApplicationPause", bool.Parse(words[1]));
					break;
				case "show":
					Show();
					break;
				case "pos":
					// Substring(4) drops "pos " so a name containing spaces stays whole.
					string name = line.Trim().Substring(4);
					Vector3 p = Find(name).transform.position;
					Console.WriteLine(name + ": " + string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", p.x, p.y, p.z));
					break;
				default:
					Console.WriteLine("Unknown command: " + words[0]);
					break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Cannot run '" + line.Trim() + "': " + e.Message);
		}
		// Also false when a command such as run led to EngineHost.QuitRequested.
		return !EngineHost.QuitRequested;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The active object of that name; "Parent/Child" names a child under its parent.</summary>
	public static GameObject Find(string path)
	{
		// Matched from the end of the path up through the parents: "ScorePopUp/NewRecord" matches
		// an object named NewRecord whose parent is ScorePopUp, whatever lies above it; the first
		// active match in SceneObjects order wins.
		string[] names = path.Split('/');
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			Transform t = go.transform;
			int i = names.Length - 1;
			while (i >= 0 && t != null && t.gameObject.name == names[i])
			{
				t = t.parent;
				i--;
			}
			if (i < 0 && go.active)
			{
				return go;
			}
		}
		throw new ArgumentException("there is no active object named " + path);
	}

	static void Type(GameObject go, string text)
	{
		// A UITextField is preferred over a SpriteText on the same object.
		UITextField field = go.GetComponent<UITextField>();
		if (field != null)
		{
			field.Text = text;
		}
		else
		{
			go.GetComponent<SpriteText>().Text = text;
		}
	}

	static void SetFsmVariable(GameObject go, string name, string value)
	{
		foreach (PlayMakerFSM fsm in go.GetComponents<PlayMakerFSM>())
		{
			// Each FSM on the object is searched in turn; a name that is missing, or held by a
			// variable of another type, moves on to the next FSM and finally to the exception.
			NamedVariable v = fsm.FsmVariables.Variables.Find(x => x.Name == name);
			if (v is FsmInt)
			{
				((FsmInt)v).Value = int.Parse(value);
				return;
			}
			if (v is FsmFloat)
			{
				((FsmFloat)v).Value = Number(value);
				return;
			}
			if (v is FsmGameObject)
			{
				((FsmGameObject)v).Value = value == "null" ? null : Find(value);
				return;
			}
		}
		throw new ArgumentException(go.name + " has no FSM variable " + name);
	}

	static void Broadcast(string message, bool value)
	{
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			// DontRequireReceiver lets objects with no handler pass without error.
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>The level, time and time scale, then every active text, field, control, list and sound.</summary>
	static void Show()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "level {0}  time {1:F2}  timeScale {2}", Application.loadedLevelName, Time.time, Time.timeScale));
		// List items are gathered first so that objects inside an item are left out below and
		// appear on their list's line instead.
		HashSet<GameObject> items = new HashSet<GameObject>();
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			UIScrollList list = go.GetComponent<UIScrollList>();
			if (list != null)
			{
				items.UnionWith(list.items);
			}
		}
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			if (!go.active || InItem(go, items))
			{
				continue;
			}
			UITextField field = go.GetComponent<UITextField>();
			SpriteText text = go.GetComponent<SpriteText>();
			UIControl control = go.GetComponent<UIControl>();
			UIScrollList list = go.GetComponent<UIScrollList>();
			// A field wins over a text on the same object, so such an object prints once, as a
			// field.
			if (field != null)
			{
				Console.WriteLine(go.name + " [field]: " + field.Text);
			}
			else if (text != null)
			{
				Console.WriteLine(go.name + ": " + text.Text.Replace("\n", "\\n") + (go.renderer.enabled ? string.Empty : " (hidden)"));
			}
			if (control is UIStateToggleBtn)
			{
				Console.WriteLine(go.name + " [toggle]: " + ((UIStateToggleBtn)control).StateName);
			}
			else if (control != null)
			{
				// The state is added only when it is not NORMAL; a normal button prints as, for
				// example, "PlayBtt [button]".
				string state = control.controlState == UIControl.CONTROL_STATE.NORMAL ? string.Empty : " " + control.controlState;
				Console.WriteLine(go.name + " [button" + state + "]" + (control.Text == string.Empty ? string.Empty : ": " + control.Text));
			}
			if (list != null)
			{
				List<string> shown = new List<string>();
				foreach (GameObject item in list.items)
				{
					shown.Add(ItemText(item));
				}
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} [list {1:F2}]: {2}", go.name, list.ScrollPosition, string.Join(" | ", shown.ToArray())));
			}
			AudioSource sound = go.GetComponent<AudioSource>();
			if (sound != null)
			{
				Console.WriteLine(go.name + " [sound]: " + (sound.isPlaying ? "playing" : "silent"));
			}
		}
	}

	static bool InItem(GameObject go, HashSet<GameObject> items)
	{
		// Starts with the object itself, so an item and all its descendants count as inside it.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (items.Contains(t.gameObject))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>An item's texts; a star marks an item whose text is coloured (highlighted).</summary>
	static string ItemText(GameObject item)
	{
		List<string> texts = new List<string>();
		bool coloured = false;
		foreach (SpriteText t in item.GetComponentsInChildren<SpriteText>())
		{
			texts.Add(t.Text.Replace("\n", " "));
			// Colours are compared as strings against white, and any one non-white text marks the
			// item.
			coloured |= t.color.ToString() != Color.white.ToString();
		}
		return string.Join(" ", texts.ToArray()) + (coloured ? " *" : string.Empty);
	}
}
