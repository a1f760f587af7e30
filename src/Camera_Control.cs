/*
 * Eases the camera's x toward the target plus SprintOffset each frame while moving is enabled and
 * the pause menu is hidden, with the ease rate scaled by the player's x velocity.
 */
using UnityEngine;

public class Camera_Control : MonoBehaviour
{

  public Transform target;
  public float Smoothness = 0.5f;
  public float smoothCutScene = 0.5f;
  public float SprintOffset;

  private Transform thisTransform;
  private bool move; //whether the camera could move with player
  private bool inShowCutScene; //whether the cut scene offset is still easing out

  // Use this for initialization
  void Start()
  {
    thisTransform = transform;
    move = true;
    inShowCutScene = true;

    JalleTix_Manager.Instance.ShowPauseMenu = false;

  }


  void LateUpdate()
  {
    if (inShowCutScene)
    {
      // SprintOffset eases toward zero; a zero or negative starting offset ends this phase on the
      // first frame.
      SprintOffset = Mathf.Lerp(SprintOffset, 0f, smoothCutScene * Time.deltaTime);
      if (SprintOffset <= 0f)
      {
        inShowCutScene = false;
      }
    }

    if (move && !JalleTix_Manager.Instance.ShowPauseMenu)
    {
      Vector3 temp = thisTransform.position;

      // Lerp clamps its rate, so a zero or negative player x velocity leaves the camera still; the
      // NaN check below skips any bad result.
      temp.x = Mathf.Lerp(temp.x, target.position.x + SprintOffset, Smoothness * JalleTix_Manager.Instance.PlayerVelocity.x * Time.deltaTime);

      if (float.IsNaN(temp.x) == false)
      {
        thisTransform.position = temp;
      }
    }
  }

  public void ActiveMove()
  {
    move = true;
  }
  public void UnactiveMove()
  {
    move = false;
  }
}
