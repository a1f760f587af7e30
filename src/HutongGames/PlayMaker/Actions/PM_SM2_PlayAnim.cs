/*
 * Two PlayMaker actions for tk2d animated sprites on the FSM's target: one plays a named clip on
 * entering the state, and the other sets the sprite color on enter and, if EveryFrame is set,
 * again on each update.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
  [ActionCategory(ActionCategory.Animation)]
  [Tooltip("Play an Packed sprite anmation.")]
  public class PM_SM2_PlayAnim : FsmStateAction
  {
    [RequiredField] public FsmOwnerDefault gameObject;
    [RequiredField] public FsmString AnimName;

    public override void Reset()
    {
      this.gameObject = null;
      this.AnimName = string.Empty;
    }

    public override void OnEnter()
    {
      this.DoAnimPlay();
      // Finishes at once, so the state does not wait for the clip to end.
      this.Finish();
    }

    void DoAnimPlay()
    {
      var go = this.Fsm.GetOwnerDefaultTarget(this.gameObject);
      if (go == null)
        return;
      tk2dAnimatedSprite sprite = go.GetComponent<tk2dAnimatedSprite>();
      // Falls back to a tk2dAnimatedSprite in the children; if neither is found, only a message is
      // logged.
      if (sprite == null)
        sprite = go.GetComponentInChildren<tk2dAnimatedSprite>();
      if (sprite)
        sprite.Play(this.AnimName.Value);
      else
        Debug.Log("TK2D animated sprite does not exist.");
    }
  }

  [ActionCategory(ActionCategory.Sprite)]
  [Tooltip("Change the color of TK2D Animated sprite.")]
  public class PM_TK2D_SetColor : FsmStateAction
  {
    [RequiredField]
    public FsmOwnerDefault gameObject;
    [RequiredField]
    public FsmColor mColor;

    public FsmBool EveryFrame;

    // cache
    tk2dAnimatedSprite sprite;
    GameObject go;

    public override void Reset()
    {
      this.gameObject = null;
    }

    public override void OnEnter()
    {
      go = this.Fsm.GetOwnerDefaultTarget(this.gameObject);
      if (go == null)
        return;

      // Only the object itself is searched here, unlike the play action; without a sprite, Do does
      // nothing.
      sprite = go.GetComponent<tk2dAnimatedSprite>();
      Do();

      // With EveryFrame set the action stays active and OnUpdate reapplies the color.
      if (!this.EveryFrame.Value)
      {
        this.Finish();
      }
    }

    void Do()
    {
      if (sprite)
        sprite.color = mColor.Value;
    }

    public override void OnUpdate()
    {
      if (this.EveryFrame.Value)
      {
        Do();
      }
    }
  }
}
