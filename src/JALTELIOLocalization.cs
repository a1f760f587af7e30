/*
 * Gives the English UI texts by key from the table Resources/Localization.txt. The table holds one
 * key=text a line and is read on the first GetText call; inside a text, the two characters \n
 * stand for a newline. An unknown key gives back the key itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class JALTELIOLocalization : MonoBehaviour
{
	
	private Dictionary<string, string> mTexts;
	
	public string GetText(string key)
	{
		if (mTexts == null)
		{
			LoadTable();
		}
		
		string text;
		if (mTexts.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}
	
	private void LoadTable()
	{
		mTexts = new Dictionary<string, string>();
		
		TextAsset table = Resources.Load("Localization") as TextAsset;
		if (table == null)
		{
			Debug.LogError("Localization table not found in Resources");
			return;
		}
		
		foreach (string rawLine in table.text.Split('\n'))
		{
			string line = rawLine.TrimEnd('\r');
			int sep = line.IndexOf('=');
			if (sep <= 0)
			{
				continue;
			}
			mTexts[line.Substring(0, sep).Trim()] = line.Substring(sep + 1).Replace("\\n", "\n");
		}
	}
	
}
