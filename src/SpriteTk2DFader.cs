/*
 * Fades a renderer's material in, then out, and then loads nextLevel. Start sets alpha to -0.5,
 * and each frame adds deltaTime/timeFadeIn until alpha reaches 1.5. That is a span of 2, so a
 * timeFadeIn of 1 gives two seconds. The fade-out then lowers alpha (InAlpha) or the RGB channels
 * by deltaTime/timeFadeOut.
 */
using UnityEngine;

public class SpriteTk2DFader : MonoBehaviour {
	
	public float timeFadeIn;
	public float timeFadeOut;
	public string nextLevel;
		
	public bool InAlpha = true;
	
	private Material mSprt;
	private Color v;
	private bool direction;
	
	// Use this for initialization
	void Start () {
		mSprt = renderer.material;
		v = mSprt.color;
		v.a = -0.5f;
		mSprt.color = v;
		direction = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (InAlpha)
		{
		if (direction)
		{
			//We're FadingOut
			v = mSprt.color;
			v.a-=Time.deltaTime/timeFadeOut;
			mSprt.color = v;
			if (v.a<=0)
			{
				Application.LoadLevel(nextLevel);
			}
		}
		else
		{
			//We're FadingIn
			v = mSprt.color;
			v.a+=Time.deltaTime/timeFadeIn;
			mSprt.color = v;
			if (v.a>=1.5f)
			{
				direction = true;
			}
		}
		}
		else
		{
		if (direction)
		{
			//We're FadingOut
			v = mSprt.color;
			v.r-=Time.deltaTime/timeFadeOut;
			v.g-=Time.deltaTime/timeFadeOut;
			v.b-=Time.deltaTime/timeFadeOut;			
			mSprt.color = v;
			// The scene loads only once red reaches 0 and nextLevel is non-empty. With an empty
			// name the colour keeps dropping and no scene loads.
			if ((v.r<=0) && (nextLevel!=string.Empty))
			{
				Application.LoadLevel(nextLevel);
			}
		}
		else
		{
			//We're FadingIn
			v = mSprt.color;
			v.a+=Time.deltaTime/timeFadeIn;
			mSprt.color = v;
			if (v.a>=1.5f)
			{
				direction = true;
			}
		}	
		}
	}
}
