/*
 * Stand-in for the OpenFeint/Gree SDK, written from the game's calls: the properties customizer
 * hook and the call that builds the SDK's property table, passes it through the customizer and
 * would hand it to the native side, which does not exist here.
 */
using System.Collections;
using UnityEngine;

namespace Gree.Unity
{
	public interface IPropertiesCustomization
	{
		string PropertiesDirectory { get; }
		Hashtable CustomizeProperties(Hashtable properties);
	}

	public static class Properties
	{
		public static IPropertiesCustomization PropertiesCustomizer;
	}

	public static class UnityToNativeProperties
	{
		public static void LoadAndSendPropertiesToNative(Hashtable properties)
		{
			Hashtable table = properties == null ? new Hashtable() : new Hashtable(properties);
			if (Properties.PropertiesCustomizer != null)
			{
				table["propertiesDirectory"] = Properties.PropertiesCustomizer.PropertiesDirectory;
				table = Properties.PropertiesCustomizer.CustomizeProperties(table);
			}
			Debug.Log("Gree properties (" + table.Count + ") ready; there is no native side to send them to.");
		}
	}
}

namespace Gree.Unity.Controller
{
	public enum eNavScreen
	{
	}
}
