/*
 * Scrolls the material's texture offset by Speed units per second, and reapplies mMat at start and
 * after each level load.
 */
using UnityEngine;

public class UVMover : MonoBehaviour {
	
	public Vector2 Speed;
	
	public Material mMat;
	
	void Start ()
	{
		renderer.material = mMat;
	}
	
	void Update ()
	{
		renderer.material.mainTextureOffset += Speed * Time.deltaTime;
	}
	
	private void OnLevelWasLoaded ()
	{
		renderer.material = mMat;
	}
}
