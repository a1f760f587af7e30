/*
 * Keeps this object alive across scene loads, starting from Awake.
 */
using UnityEngine;

public class DontDestroyMeOnLoad : MonoBehaviour
{
	
	private void Awake ()
	{
		DontDestroyOnLoad(this);
		
	}
	
}
