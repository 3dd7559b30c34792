using UnityEngine;
using TelraTia.Extensions;

// This Class handles the character's super-level badge
public class PonySuperLevelVisual : MonoBehaviour
{
	#region Inspector Vars
	[SerializeField] private BudgeSprite m_Badge = null;
	#endregion

	#region Public Functions
	// A locked character shows no badge
	public void Initialize(GameEnums.eCharacter character, bool isLocked)
	{
		m_Badge.gameObject.SetActive(!isLocked);
		m_Badge.SwitchSprite(character.ToString().EnumToAssetName() + "_SuperLevel");
	}
	#endregion
}
