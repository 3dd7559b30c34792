/// <summary>
/// Custom popup's align type.
/// </summary>
public enum eCustomPopupAlignment
{
	/// <summary>align left</summary>
	BOTTOM_LEFT = 0,
	/// <summary>align center (this will be default)</summary>
	BOTTOM_CENTER = 1,
	/// <summary>align right</summary>
	BOTTOM_RIGHT = 2
}
