/*
 * Shows a localized tutorial hint for a set time while the hero cannot move. Start hides the hint
 * and sets its text, then chained Invoke calls run ShowTip, Hide and DestroyMe in that order.
 * ShowTip stores the optional tap animation in anim so the later steps can fade and destroy it.
 */
using UnityEngine;


public class TutoTip_Control : MonoBehaviour
{
	
	public float InitialDelay;
	public float ShowingTime = 3f;
	public bool ShowTapAnim;
	public GameObject TutoTapAnim_Prefab;
	public string LocalizedTextID;
	
	public MonoBehaviour ScriptToInvokeOnComplete;
	public string MethodToInvokeOnComplete;
	
	public Transform mTrans;
	
	public SpriteText mST;
	private GameObject anim;
	
	private void Start ()
	{
		renderer.material.color = new Color(1, 1, 1, 0);
		mST.Text = JalleTix_Manager.Instance.Localization.GetText(LocalizedTextID);
		
		Invoke("ShowTip", InitialDelay);
		
		
	}
	
	private void Update ()
	{
		
	}
	
	private void DestroyMe()
	{
		
		
		if (ScriptToInvokeOnComplete)
		{
			ScriptToInvokeOnComplete.Invoke(MethodToInvokeOnComplete, 0f);
		}
		
		JalleTix_Manager.Instance.mHeroControl.HM.UnfreezeMove();
		JalleTix_Manager.Instance.mHeroControl.HM.canControl = true;
		
		
		Destroy(anim);
		Destroy(gameObject);
	}
	
	private void ShowTip()
	{
		
		iTween.FadeTo(gameObject, 1f, 0.5f);
		if (ShowTapAnim)
		{
			anim = (GameObject)GameObject.Instantiate(TutoTapAnim_Prefab);
			anim.transform.parent = Camera.mainCamera.transform;
			anim.renderer.material.color = new Color(1, 1, 1, 0);
			iTween.FadeTo(anim, 1f, 0.9f);
		}
		
		JalleTix_Manager.Instance.mHeroControl.HM.FreezeMove();
		JalleTix_Manager.Instance.mHeroControl.HM.canControl = false;
		
		// Hide starts 0.5 s early so its fade fits the time: with ShowingTime 3, Hide runs 2.5 s
		// after ShowTip and DestroyMe runs 3 s after it.
		Invoke("Hide", ShowingTime - 0.5f);
	}
	
	private void Hide()
	{
		
		iTween.FadeTo(gameObject, 0f, 0.5f);
		
		if (ShowTapAnim)
		{
			iTween.FadeTo(anim, 0f, 0.5f);
		}
		
		Invoke("DestroyMe", 0.5f);
	}
	
	
}
