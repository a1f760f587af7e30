/*
 * At start, sets the tint of this object's renderer, or of the first renderer found in its
 * children, to ColorToOnStart. It logs a warning when neither exists.
 */
using UnityEngine;


public class ColorTo : MonoBehaviour
{
	public Color ColorToOnStart;
	public bool OnlyAlpha;
	
	private void Start ()
	{
		if (!OnlyAlpha)
		{
			if (renderer)
			{
				renderer.material.color = ColorToOnStart;
			}
			else
			{
				Renderer child = transform.GetComponentInChildren<Renderer>();
				if (child)
				{
					child.material.color = ColorToOnStart;
				}
				else
				{
					Debug.LogWarning("No Renderer in ColorTo");
				}
			}
		}
		else if (renderer)
		{
			// OnlyAlpha keeps the current RGB and takes only ColorToOnStart's alpha.
			Color baseC = renderer.material.color;
			baseC.a = ColorToOnStart.a;
			renderer.material.color = baseC;
		}
		else
		{
			Renderer child = transform.GetComponentInChildren<Renderer>();
			if (child)
			{
				Color baseC = child.material.color;
				baseC.a = ColorToOnStart.a;
				child.material.color = baseC;
			}
			else
			{
				Debug.LogWarning("No Renderer in ColorTo");
			}
		}
	}
	
}
