using UnityEngine;

// This Class handles a sprite's art and alpha; drawing them is the engine's
public class BudgeSprite : MonoBehaviour
{
	#region Inspector Vars
	[SerializeField] private string m_SpriteName = null;
	#endregion

	#region Properties
	public float Alpha { get; set; } = 1.0f;
	#endregion

	#region Public Functions
	// Swap to another piece of art by its asset name
	public void SwitchSprite(string spriteName)
	{
		m_SpriteName = spriteName;
	}
	#endregion
}
