using UnityEngine;

// This Class handles what kind of device the game runs on
public class HardwareManager
{
	#region Constants
	// Screens with a diagonal this size or more are tablets
	private const float TABLET_DIAGONAL_INCHES = 6.5f;
	#endregion

	#region Member Vars
	private static HardwareManager s_Instance = null;
	#endregion

	#region Properties
	public static HardwareManager Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = new HardwareManager();
			}
			return s_Instance;
		}
	}
	#endregion

	#region Public Functions
	public bool IsTablet()
	{
		float widthInches  = Screen.width / Screen.dpi;
		float heightInches = Screen.height / Screen.dpi;

		return System.Math.Sqrt(widthInches * widthInches + heightInches * heightInches) >= TABLET_DIAGONAL_INCHES;
	}
	#endregion
}
