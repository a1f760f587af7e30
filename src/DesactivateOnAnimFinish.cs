/*
 * Deactivates the object and its children when its tk2d animated sprite finishes a clip, through
 * the completion delegate.
 */
using UnityEngine;


public class DesactivateOnAnimFinish : MonoBehaviour
{
	
	private void Start ()
	{
		gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = HitCompleteDelegate;
	}
	
	private void HitCompleteDelegate (tk2dAnimatedSprite sprite, int clipId) 
	{
	   	gameObject.SetActiveRecursively(false);
	}
	
}
