using UnityEngine;

public class Tienda : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Comprar(){
		PlayerPrefs.SetInt("comprobonus", 1);
		Application.LoadLevel("Escena0");
	}
}
