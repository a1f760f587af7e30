using System;
using UnityEngine;
public class MEmo : MonoBehaviour
{

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    if (Time.frameCount % 250 == 0)
    {
      GC.Collect();
    }
  }
}
