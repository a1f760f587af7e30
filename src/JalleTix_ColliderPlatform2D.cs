/*
 * Only holds a position list and one position; Start and Update are empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class JalleTix_ColliderPlatform2D : MonoBehaviour
{
	
	public List<Vector3> pos;
	public Vector3 posi;
	private void Start ()
	{
	}
	
	private void Update ()
	{
	}
	
	
}
