/*
 * One bonus power of the hero: Activate marks it Active and Unactivate marks it Unactive, so other
 * scripts can read mState to see whether the power is on.
 */
using UnityEngine;


public class BonusPower : MonoBehaviour
{
	
	public enum cState
	{
		Unactive,
		Active
	}
	
	public cState mState = cState.Unactive;
	
	public void Activate()
	{
		mState = cState.Active;
	}
	
	public void Unactivate()
	{
		mState = cState.Unactive;
	}
	
}
