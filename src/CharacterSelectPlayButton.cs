/*
 * Shows either a play or a lock icon, and chooses the matching fire sound, according to the lock
 * state the detail board sets. Each lock change also starts the hint or restarts its inactivity
 * wait.
 */
using UnityEngine;

// This Class handles the button visuals on the character select screen
public class CharacterSelectPlayButton : SpriteSwapActionUIBUtton
{
	#region Constants

	private const string PLAY_BUTTON_ICON_UP   = "Play_Up";
	private const string PLAY_BUTTON_ICON_DOWN = "Play_Down";

	#endregion

	#region Inspector Vars
	[SerializeField] private Transform   m_ScalingAnchor = null;

	[SerializeField]
	private BudgeSprite m_PlayButtonIcon = null;
	[SerializeField]
	private BudgeSprite m_LockButtonIcon = null;
	[SerializeField]
	private CharacterSelectHint m_Hint       = null;
	[SerializeField]
	private AudioClip 	        m_LockButtonFiredSFX = null;
	[SerializeField]
	private AudioClip 	        m_PlaySFX = null;
	#endregion

	#region Member Vars
	private bool m_IsLocked = false;
	#endregion

	#region Unity Functions
	protected override void Awake()
	{
		base.Awake();

		SetEnabled(true);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		iTween.Stop(this.gameObject);
	}

	#endregion
	
	#region Public Functions
	public void Initialize()
	{
		UpdateState();
	}

	public void SetLockedState(bool isLocked)
	{
		m_IsLocked = isLocked;

		UpdateState();  

		UpdateHintState();   
	}
	#endregion

	#region Helper Functions
	private void UpdateState()
	{
		// use the lock state
		if( m_IsLocked )
		{
			SetButtonImage(m_LockButtonIcon, "Lock_Up", "Lock_Down");
		}
		else
		{
			SetButtonImage(m_PlayButtonIcon, PLAY_BUTTON_ICON_UP, PLAY_BUTTON_ICON_DOWN);
		}

		// The base button plays whatever clip is in m_ButtonFireSFX, so it follows the lock state.
		m_ButtonFireSFX = m_IsLocked ? m_LockButtonFiredSFX : m_PlaySFX;
	}

	private void UpdateHintState()
	{
		// The hint is left alone while any tween runs on this GameObject. A hint that is already
		// waiting or running gets OnActivity, which restarts its inactivity wait instead of
		// starting a second hint.
		if(iTween.Count(this.gameObject) <= 0)
		{
			// Reset Our Hint if we've already started it or it's already inactive
			if(m_Hint.IsInactive || m_Hint.IsStarted)
			{
				m_Hint.OnActivity();
			}
			else // Start our hint
			{
				m_Hint.StartHint();
			}
		}
	}
	#endregion
}
