/*
 * Holds one player's Facebook id, display name, team name and level for the match list. The name
 * is shortened once in the constructor, so FacebookName returns the shortened form.
 */
using UnityEngine;

public class MultiplayerPlayerInfo
{
	private string facebookID;
	private string facebookName;
	private string m_teamName;
	private int m_level;

	public MultiplayerPlayerInfo(string i_facebookID, string i_facebookName, string i_teamName, int i_level)
	{
		facebookID = i_facebookID;
		facebookName = CalculateShortName(i_facebookName);
		m_teamName = i_teamName;
		m_level = i_level;
	}

	public string FacebookID
	{
		get
		{
			return facebookID;
		}
	}

	public string FacebookName
	{
		get
		{
			return facebookName;
		}
	}

	public string teamName
	{
		get
		{
			return m_teamName;
		}
	}

	public int level
	{
		get
		{
			return m_level;
		}
	}

	~MultiplayerPlayerInfo()
	{
		facebookID = null;
		facebookName = null;
		m_teamName = null;
	}

	private string CalculateShortName(string i_facebookCompleteName)
	{
		// Null or empty input becomes an empty string, which splits into no parts and is returned
		// unchanged.
		string facebookName = !string.IsNullOrEmpty(i_facebookCompleteName) ? i_facebookCompleteName : string.Empty;

		string[] facebookNameStringArray = facebookName.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

		// Names of three or more words keep only the first and last word, so "A B C" becomes "A
		// C". One or two words are returned exactly as given, spacing included.
		if (facebookNameStringArray != null && facebookNameStringArray.Length > 2)
		{
			facebookName = facebookNameStringArray[0] + " " + facebookNameStringArray[facebookNameStringArray.Length - 1];
		}

		return facebookName;
	}
}
