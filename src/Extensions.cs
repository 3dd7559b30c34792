namespace TelraTia.Extensions
{
	// This Class handles turning enum names into the project's asset names
	public static class StringExtensions
	{
		/// <summary>
		/// Each underscore-separated word capitalised: APPLE_JACK gives Apple_Jack.
		/// </summary>
		public static string EnumToAssetName(this string enumName)
		{
			string[] words = enumName.Split('_');

			for(int i = 0; i < words.Length; ++i)
			{
				if(words[i].Length > 0)
				{
					words[i] = words[i].Substring(0, 1).ToUpper() + words[i].Substring(1).ToLower();
				}
			}

			return string.Join("_", words);
		}
	}
}
