/*
 * Makes its collider a one-way platform using the hero data published on the shared manager. While
 * the hero rises fast the collider is a trigger, so the hero passes through. Once the hero is past
 * the left threshold and high enough, the collider becomes solid (or stays a trigger when isTrap)
 * and the optional ActivateTrigger is enabled.
 */
using UnityEngine;

public class DisableColliderByPlayerPos : MonoBehaviour {

	private float mPosY;
	
	private float W;
	private float HalfWidth;
	
	private Collider mColl;
	public Collider ActivateTrigger;
	
	public bool isTrap = false;
	
	// Use this for initialization
	private Transform mTrans;
	void Start () {
	
		mTrans = transform;
		
		mPosY = mTrans.position.y;
		
		mColl = GetComponent<Collider>();
		
		W = mColl.bounds.size.x;
		// For a 4-unit-wide collider at x = 10, the hero counts as reaching it once x > 8.
		HalfWidth = W * 0.5f;
		
		if(ActivateTrigger){
			ActivateTrigger.enabled = false;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
		// Rising at 5 units/s or more makes it pass-through. Otherwise it changes only when the
		// hero is past the threshold and more than 1.3 units above the object, and it keeps its
		// last state in between.
		if( JalleTix_Manager.Instance.PlayerVelocity.y >= 5 ){
			mColl.isTrigger = true;
			if(ActivateTrigger){
				ActivateTrigger.enabled = false;
			}
		}else{
		
			Vector3 playerPos = JalleTix_Manager.Instance.PlayerPos;
			if(playerPos.x > mTrans.position.x - HalfWidth ){
		        if(playerPos.y > mTrans.position.y + 1.3f ){
					if(isTrap){
						mColl.isTrigger = true;	
					}else{
						mColl.isTrigger = false;	
					}
					if(ActivateTrigger){
						ActivateTrigger.enabled = true;
					}
				}	
			}
		}
	}
}
