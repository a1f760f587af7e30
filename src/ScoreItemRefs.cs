/*
 * Fills one leaderboard row's two texts. SetData only ever disables the strip renderer, and
 * Highlight colours both texts red.
 */
using UnityEngine;

public class ScoreItemRefs : MonoBehaviour
{

	public SpriteText NumName;
	public SpriteText Score;
	
	public Renderer Strip;
	
	public void SetData (string num, string score, bool hideStrip)
	{
		NumName.Text = num;
		Score.Text = score;
		if (hideStrip) {
			Strip.enabled = false;
		}
	}

	public void Highlight ()
	{
		NumName.SetColor (Color.red);
		Score.SetColor (Color.red);
	}
}
