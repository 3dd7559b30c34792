using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

// This Class handles looking up localized text in the string table shipped beside the code
public class LocalizationManager
{
	#region Member Vars
	// One KEY<tab>text line per string
	private Dictionary<string, string> m_Strings = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt"))
		.Select(line => line.Split('\t')).ToDictionary(parts => parts[0], parts => parts[1]);
	#endregion

	#region Properties
	public static LocalizationManager Instance { get; } = new LocalizationManager();
	#endregion

	#region Public Functions
	// A key missing from the table gives the key itself
	public string GetLocalizedString(string key)
	{
		string text;
		return m_Strings.TryGetValue(key, out text) ? text : key;
	}
	#endregion
}
