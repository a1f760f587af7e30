/*
 * Scrolls a background with the main camera each frame, either by placing the object at XOffsetPos
 * plus camera x times XMovementFactor, or, when MoveObj is off, by setting its material's texture
 * offset to that product plus IniXoffset.
 */
using UnityEngine;

public class JalleTix_BKScroller : MonoBehaviour
{

  public float XMovementFactor;
  public bool isBack;

  private Transform mCamTrans;
  public bool MoveObj;
  public float XOffsetPos;
  public float IniXoffset;
  public float CurrentOffset;

  private Transform mTrans;

  // Use this for initialization
  void Start()
  {
    mCamTrans = Camera.mainCamera.transform;
    mTrans = transform;
  }

  // Update is called once per frame
  void Update()
  {
    if (MoveObj)
    {
      Vector3 temp = mTrans.position;
      temp.x = XOffsetPos + mCamTrans.position.x * XMovementFactor;
      mTrans.position = temp;
    }
    else
      renderer.material.mainTextureOffset = new Vector2(mCamTrans.position.x * XMovementFactor + IniXoffset, 0);
  }

  public void QueueChange()
  {
  }
}
