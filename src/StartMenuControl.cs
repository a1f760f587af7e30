using UnityEngine;

public class StartMenuControl : MonoBehaviour
{
	public UIButton StartButton;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void GoStart()
	{
		Application.LoadLevel("MainMenu");
	}
}
