/*
 * Stand-in for the engine's rendering, which draws nothing here: Renderer (enabled, a material
 * of its own made on first use), Material (color, texture offset), Mesh bounds, Camera (main,
 * perspective screen/world conversions), Screen (960 x 640), Texture2D and GUI.Button.
 */
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mMaterial;
		[NonSerialized] bool ownMaterial;

		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					mMaterial = mMaterial == null ? new Material() : new Material(mMaterial);
					ownMaterial = true;
				}
				return mMaterial;
			}
			set
			{
				mMaterial = value;
				ownMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset = Vector2.zero;

		internal Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Texture2D : Object
	{
	}

	public static class Screen
	{
		public static int width
		{
			// A fixed 960 by 640 here, unlike Unity, which reports the actual screen or window
			// size.
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at 60 here, unlike Unity, where fieldOfView is a settable property that merely
		/// defaults to 60.
		/// </summary>
		const float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.sceneObjects.ToArray())
				{
					Camera c = go.GetComponent<Camera>();
					if (go.active && go.tag == "MainCamera" && c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
	}
}
