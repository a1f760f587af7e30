/*
 * Moves this object's x as a parallax layer that follows the camera by the fraction scl around a
 * center set through SetPositionOfCenter.
 */
using UnityEngine;

public class BackgroundSync : MonoBehaviour {

	private float psx;
	private float currentBGXPos;
	private Transform mTrans;
	public bool isASegment = true;
	public Transform cam;
	public float scl = 0.5f;
	private Vector3 tempPos;

	private float XiniOffset;

	void Start() {
		mTrans   = transform;
		psx      = 0;
		currentBGXPos = XiniOffset = -5000f;
		tempPos  = Vector3.one * 5000;
	}

	void LateUpdate() {

		// With psx 100, scl 0.5 and camera x 120: 100 - 0.5*(100-120) = 110, so the layer moves
		// half as fast as the camera; until centering, the -5000 offset shifts it far left.
		currentBGXPos = XiniOffset + (psx - scl * (psx - cam.position.x));

		tempPos   = mTrans.position;
		tempPos.x = currentBGXPos;
		mTrans.position = tempPos;
	}

	public void SetPositionOfCenter(float tpsx){
		XiniOffset = 0f;

		psx = tpsx;
	}
}
