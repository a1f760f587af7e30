using UnityEngine;

public class PlayerMovementTest : MonoBehaviour
{
  public float vel = 7f;
  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    transform.Translate(Vector3.right * vel * Time.deltaTime);
  }
}
