using System.Linq;

namespace TelraTia.Extensions
{
	// This Class handles turning enum names into the project's asset names
	public static class StringExtensions
	{
		// Each underscore-separated word capitalised: APPLE_JACK gives Apple_Jack
		public static string EnumToAssetName(this string enumName)
		{
			return string.Join("_", enumName.Split('_').Select(word => word.Substring(0, 1).ToUpper() + word.Substring(1).ToLower()));
		}
	}
}
