/*
 * Handles the more-games screen. Back loads MainMenu, and each of the other methods opens a fixed
 * external page through Application.OpenURL without changing the scene.
 */
using UnityEngine;

public class ScriptMoreGames : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Back ()
	{
		Application.LoadLevel( "MainMenu");
	}

	public void Babel ()
	{
		Application.OpenURL("http://games.example/redir/babel.html");
	}
	
	public void LastK ()
	{
		Application.OpenURL("http://games.example/redir/lkoae1.html");
	}
	
	public void Hog ()
	{
		Application.OpenURL("http://games.example/redir/hog.html");
	}
	
	public void CaCas ()
	{
		Application.OpenURL("http://games.example/redir/cardboard.html");
	}
}
