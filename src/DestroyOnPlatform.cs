/*
 * In Awake, destroys the object, deactivates it, or hides its renderer, as DoAction chooses, when
 * isOnPlatform reports a match.
 */
using UnityEngine;


public class DestroyOnPlatform : MonoBehaviour
{
	
	public enum OnPlatformAction 
	{
		Destroy,
		Deactivate,
		Hide
	}
	
	public OnPlatformAction DoAction;
	
	public bool iOS;
	public bool Android;
	
	public bool Win;
	public bool Mac;
	
	public bool Web;
	
	private void Awake ()
	{
		if (isOnPlatform())
		{
			if (DoAction == OnPlatformAction.Destroy)
			{
				Destroy(gameObject);
			}
			
			if (DoAction == OnPlatformAction.Deactivate)
			{
				gameObject.SetActiveRecursively(false);
			}
			
			if (DoAction == OnPlatformAction.Hide)
			{
				// Hide disables only this object's renderer, leaving its components and children
				// active.
				gameObject.renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Returns true exactly when Win is set.
	/// </summary>
	private bool isOnPlatform ()
	{
		if (Win)
		{
			return true;
		}
		return false;
	}
	
}
