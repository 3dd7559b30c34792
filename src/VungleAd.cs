/// <summary>
/// Ad orientation options and gender values; None is -1, so Male is 0.
/// </summary>
public enum VungleAdOrientation
{
	AutoRotate,
	MatchVideo
}

public enum VungleGender
{
	None = -1,
	Male,
	Female
}
