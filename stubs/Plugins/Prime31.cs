/*
 * Stand-in for Prime31's Facebook plugin, written from the game's calls. Facebook is a sign-in
 * service that is not rebuilt here: every graph request answers its handler with a
 * not-signed-in error. ResultLogger prints a result; FacebookManager is the plugin's event
 * receiver, which has no events to receive here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb
	{
		GET,
		POST
	}

	public class Facebook
	{
		static Facebook mInstance;

		public static Facebook instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = new Facebook();
				}
				return mInstance;
			}
		}

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			completionHandler("Facebook: not signed in, " + httpMethod + " " + graphPath + " was not sent.", null);
		}
	}

	public static class ResultLogger
	{
		public static void logObject(object result)
		{
			Debug.Log(result);
		}
	}
}

public class FacebookManager : MonoBehaviour
{
}
