using UnityEngine;

public class ScriptCredits : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ButtonBack_click ()
	{
		Application.LoadLevel ("Options");
	}
}
