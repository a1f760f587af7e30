/*
 * Removes its object at Start when its flag matches the route direction: DestroyInAB while
 * GoFromAtoB is set, DestroyInBA otherwise; ReStart reruns the check.
 */
using UnityEngine;

public class DestroyOnSegment : MonoBehaviour {

	public bool DestroyInAB = false;
	public bool DestroyInBA = false;

	// Use this for initialization
	void Start () {
		
		if(DestroyInAB && JalleTix_Manager.Instance.GoFromAtoB){
			DestroyObject(gameObject);
		}
		if(DestroyInBA && !JalleTix_Manager.Instance.GoFromAtoB){
			DestroyObject(gameObject);
		}

	}
	
	public void ReStart(){
		Start();
	}
}
