/*
 * Spins target by rot times speed per second, or in RealTime mode loops full z-turns of the object
 * through iTween, ignoring time scale.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	public Transform target;
	public Vector3 rot;
	public float speed;
	public bool RealTime;
	private float lastTime;
	
	
	void Start ()
	{
		if (!target)
		{
			target = transform;
		}
		if (RealTime)
		{
			iTween.RotateBy(gameObject, iTween.Hash("z", 360f, "speed", speed, "ignoretimescale", true, "looptype", iTween.LoopType.loop));
		}
	}

	void Update ()
	{
		float lt = Time.timeSinceLevelLoad - lastTime;
		
		if (RealTime)
		{
		}
		else
		{
			// With rot (0,0,1) and speed 90, the target turns 90 degrees a second.
			target.Rotate(rot * speed * Time.deltaTime);
		}
		lastTime = Time.timeSinceLevelLoad;
	}
}
