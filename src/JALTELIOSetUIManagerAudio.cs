/*
 * On start, copies the sound-effects setting into EZ GUI's UIManager.
 */
using UnityEngine;


public class JALTELIOSetUIManagerAudio : MonoBehaviour
{
	
	private void Start ()
	{
		UIManager.instance.EZGUI_SndFXEnabled =  JalleTix_Manager.Instance.SndFXEnabled;
	}
	
}
