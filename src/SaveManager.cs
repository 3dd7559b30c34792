// This Class handles the player's save
public class SaveManager
{
	#region Properties
	public static SaveManager Instance { get; } = new SaveManager();

	// First time on the character select screen
	public bool CharacterSelectFTUX { get; set; }
	#endregion
}
