/*
 * Plain serializable record of one sprite's rotation, position, scale, tint, name, sprite index
 * and pixel-perfect flag, with identity defaults.
 */
using UnityEngine;

[System.Serializable]
public class tk2dBatchedSprite
{
	public Quaternion rotation = Quaternion.identity;
	public Vector3 position = Vector3.zero;
	public Vector3 localScale = Vector3.one;
	public Color color = Color.white;
	public string name = string.Empty;
	public int spriteId = 0;
	public bool alwaysPixelPerfect = false;
	
}
