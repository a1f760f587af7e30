/*
 * Stand-in for the EZGUI plugin, written from the game's calls: texts (SpriteText), buttons
 * (UIButton, UIButton3D) and state toggles (UIStateToggleBtn) that invoke a method of a script
 * when tapped, scroll lists, sliders, text fields and the UIManager's sound switch. Nothing is
 * drawn; the host taps a control by calling OnInput with the control's whenToInvoke event.
 */
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		TAP
	}

	public INPUT_EVENT evt;
}

public class UIManager : MonoBehaviour
{
	static UIManager mInstance;

	public bool EZGUI_SndFXEnabled = true;

	public static UIManager instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(UIManager)) as UIManager;
				if (mInstance == null)
				{
					mInstance = new GameObject("UIManager").AddComponent<UIManager>();
				}
			}
			return mInstance;
		}
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}
}

/// <summary>What the buttons and toggles share: the method they invoke, their state and sounds.</summary>
public class UIControl : MonoBehaviour
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		DISABLED
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	public AudioSource soundOnOver;
	public string text = string.Empty;
	public CONTROL_STATE controlState = CONTROL_STATE.NORMAL;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetControlState(CONTROL_STATE s)
	{
		controlState = s;
	}

	public virtual void OnInput(POINTER_INFO ptr)
	{
		if (controlState == CONTROL_STATE.DISABLED || ptr.evt != whenToInvoke)
		{
			return;
		}
		Tapped();
		if (scriptWithMethodToInvoke != null && methodToInvoke != string.Empty)
		{
			scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
		}
	}

	protected virtual void Tapped()
	{
	}
}

public class UIButton : UIControl
{
}

public class UIButton3D : UIControl
{
}

public class UIStateToggleBtn : UIControl
{
	public string[] states = new string[0];
	public int curState;

	public string StateName
	{
		get { return states.Length > 0 ? states[curState] : string.Empty; }
	}

	public void SetToggleState(string stateName)
	{
		int index = System.Array.IndexOf(states, stateName);
		if (index >= 0)
		{
			curState = index;
		}
	}

	protected override void Tapped()
	{
		if (states.Length > 0)
		{
			curState = (curState + 1) % states.Length;
		}
	}
}

public class UIScrollList : MonoBehaviour
{
	public List<GameObject> items = new List<GameObject>();
	public float ScrollPosition;

	public void AddItem(GameObject item)
	{
		item.transform.parent = transform;
		items.Add(item);
	}

	public void ClearList(bool destroy)
	{
		foreach (GameObject item in items)
		{
			if (destroy)
			{
				Destroy(item);
			}
		}
		items.Clear();
	}

	public void ScrollListTo(float pos)
	{
		ScrollPosition = pos;
	}
}

public class UISlider : MonoBehaviour
{
	public float Value;
}

public class UITextField : MonoBehaviour
{
	public string text = string.Empty;

	/// <summary>The field shows its text through the SpriteText on its object, if it has one.</summary>
	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			SpriteText shown = GetComponent<SpriteText>();
			if (shown != null)
			{
				shown.Text = value;
			}
		}
	}
}
