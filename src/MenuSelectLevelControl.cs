/*
 * Moves one highlighted button through an ordered list in response to directional input. Every
 * move first resets all buttons to NORMAL, then steps the shared index by one and marks that
 * button OVER, so one button shows the hover state afterward. The index is clamped to the list
 * ends rather than wrapping around.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuSelectLevelControl : MonoBehaviour
{

	public List<UIButton3D> Buttons;
	
	private int currentOverButton;
	
	// Use this for initialization
	void Start ()
	{
		currentOverButton = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Up and Right both advance the index. At the end, with 4 buttons and index 3, the step to 4
	/// is clamped back to 3 and the last button is re-highlighted without its sound. An empty list
	/// leaves the index at -1, and the indexing then throws.
	/// </summary>
	public void ButtonsLineUp()
	{
		NormalizeAll ();
		currentOverButton++;
		if (currentOverButton >= Buttons.Count) {
			currentOverButton = Buttons.Count - 1;
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);
		} else {
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);

			if(Buttons[currentOverButton].soundOnOver != null)
			{
				Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
			}
		}
	}

	/// <summary>
	/// Down and Left both step back. At index 0 the step to -1 is clamped to 0 and no sound plays,
	/// which mirrors the upper bound.
	/// </summary>
	public void ButtonsLineDown()
	{
		NormalizeAll ();
		currentOverButton--;
		if (currentOverButton < 0) {
			currentOverButton = 0;
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);
		} else {
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);
			if(Buttons[currentOverButton].soundOnOver != null)
			{
				Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
			}
		}
	}

	public void ButtonsLineRight()
	{
		NormalizeAll ();
		currentOverButton++;
		if (currentOverButton >= Buttons.Count) {
			currentOverButton = Buttons.Count - 1;
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);
		} else {
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);
			if(Buttons[currentOverButton].soundOnOver != null)
			{
				Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
			}
		}
	}

	public void ButtonsLineLeft()
	{
		NormalizeAll ();
		currentOverButton--;
		if (currentOverButton < 0) {
			currentOverButton = 0;
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);
		} else {
			Buttons [currentOverButton].SetControlState (UIButton3D.CONTROL_STATE.OVER);
			if(Buttons[currentOverButton].soundOnOver != null)
			{
				Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
			}
		}
	}

	public void NormalizeAll()
	{
		foreach (UIButton3D but in Buttons) {
			but.SetControlState (UIButton3D.CONTROL_STATE.NORMAL);
		}
	}
}
