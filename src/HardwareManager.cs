using UnityEngine;

// This Class handles what kind of device the game runs on
public class HardwareManager
{
	#region Properties
	public static HardwareManager Instance { get; } = new HardwareManager();
	#endregion

	#region Public Functions
	// A screen with a diagonal of 6.5 inches or more is a tablet
	public bool IsTablet()
	{
		float width  = Screen.width / Screen.dpi;
		float height = Screen.height / Screen.dpi;

		return width * width + height * height >= 6.5f * 6.5f;
	}
	#endregion
}
