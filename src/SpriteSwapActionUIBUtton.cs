using UnityEngine;

// This Class handles a button that swaps its sprite while pressed and fires an action when released
public class SpriteSwapActionUIBUtton : MonoBehaviour
{
	#region Inspector Vars
	[SerializeField] protected AudioClip m_ButtonFireSFX = null;
	#endregion

	#region Member Vars
	public System.Action ButtonFiredResponse = null;

	private bool        m_IsEnabled   = true;
	private BudgeSprite m_ButtonImage = null;
	private string      m_UpSprite    = null;
	private string      m_DownSprite  = null;
	#endregion

	#region Unity Functions
	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	void OnMouseDown()
	{
		if(m_IsEnabled)
		{
			m_ButtonImage.SwitchSprite(m_DownSprite);
		}
	}

	void OnMouseUpAsButton()
	{
		if(m_IsEnabled)
		{
			m_ButtonImage.SwitchSprite(m_UpSprite);
			AudioSource.PlayClipAtPoint(m_ButtonFireSFX, transform.position);
			ButtonFiredResponse?.Invoke();
		}
	}
	#endregion

	#region Public Functions
	// A disabled button ignores presses
	public void SetEnabled(bool isEnabled)
	{
		m_IsEnabled = isEnabled;
	}
	#endregion

	#region Helper Functions
	// The icon before is hidden
	protected void SetButtonImage(BudgeSprite icon, string up, string down)
	{
		m_ButtonImage?.gameObject.SetActive(false);

		m_ButtonImage = icon;
		m_UpSprite    = up;
		m_DownSprite  = down;

		m_ButtonImage.gameObject.SetActive(true);
		m_ButtonImage.SwitchSprite(up);
	}
	#endregion
}
