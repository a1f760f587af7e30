/*
 * Slides an achievement pop-up in from local height -10 to its spot and back out again. A shared
 * manager flag tells it whether another pop-up is already showing.
 */
using UnityEngine;


public class UnlockArchivementFX : MonoBehaviour
{
	
	
	private Vector3 iniPos;
	
	private void Start ()
	{
		
	}
	
	private void Update ()
	{
		
	}
	
	public  void Show ()
	{
		
		
		iniPos = transform.localPosition;
		
		
		if (!JalleTix_Manager.Instance.showingArchi)
		{
			iTween.MoveFrom(gameObject, iTween.Hash("islocal", true, "y", -10f, "time", 1f));
			iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "y", -10f, "time", 1f, "delay", 4f));
		}
		else
		{
			iTween.MoveFrom(gameObject, iTween.Hash("islocal", true, "y", -10f, "time", 1f, "delay", 6f));
			iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "y", -10f, "time", 1f, "delay", 10f));
		
		}
		
		// The flag stays set for 4.5 s until DesShowing clears it, and the object is destroyed when
		// its slide-out ends: at 5 s, or at 11 s when it waited for another one.
		Destroy(gameObject, JalleTix_Manager.Instance.showingArchi ? 11f : 5f);
		JalleTix_Manager.Instance.showingArchi = true;
		Invoke("DesShowing", 4.5f);
		
		
	}
	
	private void DesShowing()
	{
		JalleTix_Manager.Instance.showingArchi = false;
	}
	
}
