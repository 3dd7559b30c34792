// This Class handles the player's save
public class SaveManager
{
	#region Member Vars
	private static SaveManager s_Instance = null;

	private bool m_CharacterSelectFTUX = false;
	#endregion

	#region Properties
	public static SaveManager Instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = new SaveManager();
			}
			return s_Instance;
		}
	}

	// First time on the character select screen
	public bool CharacterSelectFTUX
	{
		get
		{
			return m_CharacterSelectFTUX;
		}
		set
		{
			m_CharacterSelectFTUX = value;
		}
	}
	#endregion
}
