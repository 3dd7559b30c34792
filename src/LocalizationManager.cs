using System;
using System.Collections.Generic;
using System.IO;

// This Class handles looking up localized text in the string table shipped beside the code
public class LocalizationManager
{
	#region Constants
	// One KEY<tab>text line per string
	private const string STRING_TABLE = "Localization.txt";
	#endregion

	#region Member Vars
	private static LocalizationManager s_Instance = null;

	private Dictionary<string, string> m_Strings = new Dictionary<string, string>();
	#endregion

	#region Properties
	public static LocalizationManager Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = new LocalizationManager();
			}
			return s_Instance;
		}
	}
	#endregion

	#region Public Functions
	// A key missing from the table gives the key itself
	public string GetLocalizedString(string key)
	{
		string text;
		return m_Strings.TryGetValue(key, out text) ? text : key;
	}
	#endregion

	#region Helper Functions
	private LocalizationManager()
	{
		foreach(string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, STRING_TABLE)))
		{
			string[] parts = line.Split('\t');
			if(parts.Length == 2)
			{
				m_Strings[parts[0]] = parts[1];
			}
		}
	}
	#endregion
}
