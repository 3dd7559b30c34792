/// <summary>
/// Camera availability values; BOTH's value 3 is the sum of FRONT (1) and BACK (2).
/// </summary>
public enum eCameraAvailability
{
	NONE = 0,
	FRONT = 1,
	BACK = 2,
	BOTH = 3,
	UNSPECIFIED_LOCATION = 4
}
