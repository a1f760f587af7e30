/*
 * Holds the texts and tap labels of a score or message sign, so the HUD can fill them in after
 * creating the sign.
 */
using UnityEngine;


public class ScoreSigncontrol : MonoBehaviour
{
	
	public SpriteText mText;
	public SpriteText mTextName;
	public SpriteText SpriteTextLbl1;
	public SpriteText SpriteTextLbl2;
	
	public Renderer TapLabel1;
	public Renderer TapLabel2;
	
}
