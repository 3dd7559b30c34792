using UnityEngine;
using TelraTia.Extensions;

// This Class handles the character's icon and its lock overlay
public class PonyIconWrapper : MonoBehaviour
{
	#region Inspector Vars
	[SerializeField] private BudgeSprite m_Icon        = null;
	[SerializeField] private GameObject  m_LockOverlay = null;
	#endregion

	#region Public Functions
	public void Init(GameEnums.eCharacter character, bool isLocked)
	{
		m_Icon.SwitchSprite(character.ToString().EnumToAssetName() + "_Icon");

		m_LockOverlay.SetActive(isLocked);
	}
	#endregion
}
