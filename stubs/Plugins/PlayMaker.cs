/*
 * Stand-in for the PlayMaker plugin, written from the game's calls. A PlayMakerFSM holds named
 * variables that its scene declares; Fsm.Event only logs the event, because the graphs that would
 * react to it are scene assets that are not here. A state's actions run as a state runs them
 * (the scene calls Reset and sets their fields as the graph would): the FSM enters the actions of
 * its start state when it starts, and updates each action every frame until it finishes.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public string FsmName = "FSM";
	public FsmVariables FsmVariables = new FsmVariables();
	public List<FsmStateAction> StartState = new List<FsmStateAction>();
	[NonSerialized] Fsm mFsm;
	[NonSerialized] List<FsmStateAction> running = new List<FsmStateAction>();

	public Fsm Fsm
	{
		get
		{
			if (mFsm == null)
			{
				mFsm = new Fsm(this);
			}
			return mFsm;
		}
	}

	void Start()
	{
		foreach (FsmStateAction action in StartState)
		{
			action.Fsm = Fsm;
			running.Add(action);
			action.OnEnter();
		}
	}

	void Update()
	{
		running.RemoveAll(a => a.Finished);
		foreach (FsmStateAction action in running.ToArray())
		{
			action.OnUpdate();
		}
	}
}

namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		Animation,
		Sprite
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(ActionCategory category)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	public class Fsm
	{
		readonly PlayMakerFSM owner;

		public Fsm(PlayMakerFSM owner)
		{
			this.owner = owner;
		}

		public void Event(string fsmEventName)
		{
			Debug.Log("PlayMaker " + owner.FsmName + " on " + owner.name + ": event " + fsmEventName);
		}

		/// <summary>The object an action works on: the one its field names, else the FSM's own.</summary>
		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null)
			{
				return null;
			}
			GameObject named = ownerDefault.GameObject == null ? null : ownerDefault.GameObject.Value;
			return named != null ? named : owner.gameObject;
		}
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; set; }
		public bool Finished { get; set; }

		public virtual void Reset()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public void Finish()
		{
			Finished = true;
		}
	}

	[Serializable]
	public class NamedVariable
	{
		public string Name;
	}

	[Serializable]
	public class FsmInt : NamedVariable
	{
		public int Value;
	}

	[Serializable]
	public class FsmFloat : NamedVariable
	{
		public float Value;
	}

	[Serializable]
	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
	}

	public class FsmString
	{
		public string Value;

		public static implicit operator FsmString(string value)
		{
			return new FsmString { Value = value };
		}
	}

	public class FsmColor
	{
		public Color Value;
	}

	public class FsmBool
	{
		public bool Value;
	}

	public class FsmOwnerDefault
	{
		public FsmGameObject GameObject;
	}

	/// <summary>The variables a scene declares on an FSM, found by name.</summary>
	[Serializable]
	public class FsmVariables
	{
		public List<NamedVariable> Variables = new List<NamedVariable>();

		public FsmInt GetFsmInt(string name)
		{
			return Variables.Find(v => v.Name == name) as FsmInt;
		}

		public FsmFloat GetFsmFloat(string name)
		{
			return Variables.Find(v => v.Name == name) as FsmFloat;
		}

		public FsmGameObject GetFsmGameObject(string name)
		{
			return Variables.Find(v => v.Name == name) as FsmGameObject;
		}
	}
}
