/*
 * Pans the camera along x: it eases toward CursorSphere each frame until horizontal input passes
 * 0.1, then follows that input directly.
 */
using UnityEngine;

public class EditorcameraControl : MonoBehaviour {
	public Transform CursorSphere;
	public bool automatic = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Mathf.Abs(Input.GetAxis("Horizontal"))>0.1f)
		{
			// Nothing in this class sets automatic back to true.
			automatic=false;
		} 
		
		if (automatic)
		{
			Vector3 tmp=transform.position;
			tmp.x=Mathf.Lerp(tmp.x,CursorSphere.position.x,1f*Time.deltaTime);
			transform.position=tmp;
		} else {
				transform.Translate(Vector3.right*Input.GetAxis("Horizontal")*9f*Time.deltaTime);	
		}
		

		
		
	}
}
