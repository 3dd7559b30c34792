/*
 * Drives the character detail panel: it fades and scales the name, icon and play-button art,
 * slides the panel in, and bounces the play button, using iTween value tweens whose update and
 * complete callbacks are named methods on this GameObject. ChangeCharacter chooses between three
 * paths. A first show runs after a delay, a new character hides and then re-shows the whole panel,
 * and a lock-only change hides and re-shows just the button. Hide counts two finishing animations,
 * its own fade and the giant visual's exit, before calling its callback. Initialize must run
 * before ChangeCharacter because it binds the giant visual to this board.
 */
using UnityEngine;
using System.Collections;

// This Class handles the transition between different characters
public class CharacterSelectDetailBoard : MonoBehaviour 
{
	#region Constants
	protected const float INTRO_DELAY = 0.4f;
	protected const float HIDE_DELAY  = 0.2f;
	#endregion

	#region Inspector Vars
	[SerializeField] private Transform m_ScalingAnchor = null;
	[SerializeField] private Transform m_IntroAnchor   = null;

	[SerializeField] [Space]
	private float m_HiddenOffset = 500.0f;

	[SerializeField] [Space]
	private BoundedText m_PonyName       = null;
	[SerializeField] private BoundedText m_PonyNameShadow = null;

	[SerializeField] private CharacterSelectPlayButton      m_PlayButton     = null;
	[SerializeField] private CharacterSelectGiantVisual     m_GiantVisual    = null;
	[SerializeField] private PonyIconWrapper                m_IconWrapper    = null;
	[SerializeField] private BudgeSprite[]                  m_ButtonSprites  = null;
	[SerializeField] private GameObject                     m_Particles      = null;
	[SerializeField] private PonySuperLevelVisual           m_PonySuperLevelVisual = null;
	#endregion

	#region Member Vars
	private BudgeSprite[] m_FadingSprites = null;
	private TextMesh[]    m_FadingText    = null;

	private System.Action    m_OnPlayClickedCallback  = null;

	private GameEnums.eCharacter m_PrevCharacter    = GameEnums.eCharacter.NONE;
	private GameEnums.eCharacter m_CurrentCharacter = GameEnums.eCharacter.NONE;

	private bool m_IsLocked = false;

	private System.Action m_OnHideComplete = null;
	/// <summary>
	/// Counts the hide animations Hide is still waiting on; each finish lowers it by one in
	/// OnElementHidden.
	/// </summary>
	private int           m_ElementsHiding = 0;
	#endregion

	#region Properties
	public GameEnums.eCharacter CurrentCharacter
	{
		get
		{
			return m_CurrentCharacter;
		}
	}

	public GameEnums.eCharacter PreviousCharacter
	{
		get
		{
			return m_PrevCharacter;
		}
	}

	// Check is visuals are shown
	private bool IsShowing
	{
		get
		{
			// Check scale & fading
			return m_ScalingAnchor.localScale.x > 0.75f && m_FadingSprites[0].Alpha > 0.0f;
		}
	}
	#endregion	
	
	#region Unity Functions
	// Use this for initialization
	void Awake () 
	{
		m_PlayButton.ButtonFiredResponse += OnButtonClicked;

		// Includes inactive children. The button sprites are removed so that only
		// OnButtonVisualUpdate fades them and OnVisualsUpdate does not fade them twice.
		System.Collections.Generic.List<BudgeSprite> sprites = new System.Collections.Generic.List<BudgeSprite>(GetComponentsInChildren<BudgeSprite>(true));
		for(int i = 0; i < m_ButtonSprites.Length; ++i)
		{
			if(sprites.Contains(m_ButtonSprites[i]))
			{
				sprites.Remove(m_ButtonSprites[i]);
			}
		}

		m_FadingSprites = sprites.ToArray();
		m_FadingText    = GetComponentsInChildren<TextMesh>(true);

		// Starts the panel fully hidden and shrunk, which is what IsShowing treats as not showing.
		OnVisualsUpdate(0.0f);
	}

	void OnDestroy()
	{
		m_PlayButton.ButtonFiredResponse -= OnButtonClicked;

		iTween.Stop(this.gameObject);
	}
	#endregion

	#region Public Functions
	public void Initialize(System.Action onPlayClicked)
	{
		m_OnPlayClickedCallback = onPlayClicked;

		// Passes a null fade callback, so the giant visual's intro end calls nothing back here.
		m_GiantVisual.Initialize(this, null);

		// The button stays inactive until UpdateCharacter receives a character other than NONE.
		m_PlayButton.gameObject.SetActive(false);

		ResetPositions();
	}

	public void ChangeCharacter(GameEnums.eCharacter character, bool isLocked)
	{
		// Repeated calls with the same character and lock state do nothing. After a lock-only
		// change the previous character equals the current one, so UpdateCharacter skips the name
		// update.
		if(m_CurrentCharacter != character || isLocked != m_IsLocked )
		{
			m_IsLocked = isLocked;

			m_PrevCharacter    = m_CurrentCharacter;
			m_CurrentCharacter = character;

			if(m_CurrentCharacter != m_PrevCharacter)
			{
				m_GiantVisual.UpdateCharacrer();

				// Example: going from NONE to a character while hidden runs InitialShow. Switching
				// to another character while shown fades out first and re-shows in
				// OnHideVisualsComplete.
				if(IsShowing)                                                                                            
				{
					HideVisuals(OnHideVisualsComplete);
				}
				else
				{
					InitialShow();
				}
			}
			else if(IsShowing)
			{
				HideButton(OnHideButtonComplete);
			}
		}
	}

	public void Hide(System.Action onHideComplete)
	{
		// Resetting the counter drops any count left by an earlier Hide. Both animations have
		// delays, so neither can finish before the count reaches 2.
		m_ElementsHiding = 0;

		m_OnHideComplete = onHideComplete;

		m_GiantVisual.Exit(OnElementHidden);
		++m_ElementsHiding;

		HideVisuals(OnElementHidden);
		++m_ElementsHiding;
	}
	#endregion

	#region Helper Functions
	private void HideVisuals(System.Action onScaleComplete)
	{
		m_PlayButton.SetEnabled(false);
		m_Particles.SetActive(false);

		Hashtable args = new Hashtable();
		args.Add("time", 0.25f);
		args.Add("delay", HIDE_DELAY);

		args.Add("from", 1.0f);
		args.Add("to", 0.0f);
		args.Add("easeType", iTween.EaseType.easeInOutSine);

		args.Add("onupdate", "OnVisualsUpdate");
		args.Add("onupdatetarget", this.gameObject);

		// iTween uses only the method's name and sends it as a message to this GameObject. The
		// delegate must therefore be a named method of this component, and a lambda or another
		// object's method would not be reached.
		args.Add("oncomplete", onScaleComplete.Method.Name);
		args.Add("oncompletetarget", this.gameObject);

		iTween.ValueTo(this.gameObject, args);			
	}

	private void ShowVisuals(float delay = 0.0f)
	{
		// Restores full alpha and scale at once, so the reveal is carried entirely by the slide.
		OnVisualsUpdate(1.0f);

		Hashtable args = new Hashtable();	

		args.Add("time", 0.5f);
		args.Add("delay", delay);

		args.Add("from", 0.0f);
		args.Add("to", 1.0f);
		args.Add("easeType", iTween.EaseType.easeOutQuad);

		args.Add("onupdate", "OnSlideUpdate");
		args.Add("onupdatetarget", this.gameObject);

		args.Add("oncomplete", "OnSlideComplete");
		args.Add("oncompletetarget", this.gameObject);
		
		iTween.ValueTo(this.gameObject, args);

		// Snaps the anchor to the hidden offset at once, so it does not sit in its old place while
		// the delay runs.
		OnSlideUpdate(0.0f);
	}

	private void HideButton(System.Action onButtonHidden)
	{
		// Only the button sprites and the scaling anchor fade here; the name, icon and text keep
		// their alpha.
		m_PlayButton.SetEnabled(false);

		m_Particles.SetActive(false);

		Hashtable args = new Hashtable();
		args.Add("time", 0.25f);
		args.Add("delay", HIDE_DELAY);

		args.Add("from", 1.0f);
		args.Add("to", 0.0f);
		args.Add("easeType", iTween.EaseType.easeInOutSine);

		args.Add("onupdate", "OnButtonVisualUpdate");
		args.Add("onupdatetarget", this.gameObject);

		args.Add("oncomplete", onButtonHidden.Method.Name);
		args.Add("oncompletetarget", this.gameObject);

		iTween.ValueTo(this.gameObject, args);
	}

	private void ShowButton(float delay = 0.0f)
	{
		OnButtonVisualUpdate(1.0f);
		// The button stays unclickable until ButtonBouceComplete runs at the end of the bounce.
		m_PlayButton.SetEnabled(false);

		Hashtable args = new Hashtable();
		
		args.Add("time", 0.5f);
		args.Add("delay", delay);

		args.Add("from", 0.0f);
		args.Add("to", 1.0f);
		args.Add("easeType", iTween.EaseType.easeOutBounce);

		args.Add("onupdate", "BounceButtonUpdate");
		args.Add("onupdatetarget", this.gameObject);

		args.Add("oncomplete", "ButtonBouceComplete");
		args.Add("oncompletetarget", this.gameObject);
		
		iTween.ValueTo(this.gameObject, args);

		// Scale 0 hides the button while the delay runs.
		BounceButtonUpdate(0.0f);
	}

	/// <summary>
	/// Ratio runs from 0 (hidden) to 1 (shown). Example: 0.5 gives a scale of 0.875 and an alpha of
	/// 0.5 on every fading sprite and text mesh.
	/// </summary>
	private void OnVisualsUpdate(float ratio)
	{
		OnButtonVisualUpdate(ratio);

		for(int i = 0; i < m_FadingSprites.Length; ++i)
		{
			m_FadingSprites[i].Alpha = ratio;
		}

		for(int i = 0; i < m_FadingText.Length; ++i)
		{
			Color c = m_FadingText[i].color;

			c.a = ratio;

			m_FadingText[i].color = c;
		}
	}

	private void OnButtonVisualUpdate(float ratio)
	{
		float scaleV = Mathf.Lerp(0.75f, 1.0f, ratio);

		m_ScalingAnchor.localScale = new Vector3(scaleV, scaleV, 1.0f);

		for(int i = 0; i < m_ButtonSprites.Length; ++i)
		{
			m_ButtonSprites[i].Alpha = ratio;
		}
	}

	private void OnSlideUpdate(float ratio)
	{
		Vector3 pos = m_IntroAnchor.localPosition;

		// Example with m_HiddenOffset at 500: a ratio of 0 places the anchor at x 500 and a ratio
		// of 1 places it at x 0; y and z are kept.
		pos.x = Mathf.LerpUnclamped(m_HiddenOffset, 0.0f, ratio);

		m_IntroAnchor.localPosition = pos;
	}

	private void OnSlideComplete()
	{
		OnSlideUpdate(1.0f);

		// Particles appear once the slide or a button hide is done. Both hide paths switch them off.
		m_Particles.SetActive(true);
	}

	private void BounceButtonUpdate(float ratio)
	{
		m_PlayButton.transform.localScale = Vector3.one * ratio;
	}

	private void ButtonBouceComplete()
	{
		m_PlayButton.SetEnabled(true);

		m_PlayButton.transform.localScale = Vector3.one;
	}

	private void InitialShow()
	{
		UpdateVisual();

		m_IconWrapper.Init(m_CurrentCharacter, false);

		m_PonySuperLevelVisual.Initialize(m_CurrentCharacter, m_IsLocked);

		// Both tweens wait INTRO_DELAY (0.4 s). The hide path re-shows with no delay because its
		// own hide delay has already passed.
		ShowButton(INTRO_DELAY);
		ShowVisuals(INTRO_DELAY);
	}

	private void OnHideVisualsComplete()
	{
		UpdateVisual();

		m_IconWrapper.Init(m_CurrentCharacter, false);

		m_PonySuperLevelVisual.Initialize(m_CurrentCharacter, m_IsLocked);

		ShowButton();
		ShowVisuals();
	}

	private void OnHideButtonComplete()
	{
		// Swaps the icon and fire sound while the button is invisible, so the change is seen as
		// the button bounces back. The visuals stay shown, so ShowVisuals is not needed.
		m_PlayButton.SetLockedState(m_IsLocked);
		m_Particles.SetActive(true);

		ShowButton();
	}

	private void UpdateVisual()
	{
		UpdateCharacter();

		m_PlayButton.SetLockedState(m_IsLocked);
	}

	private void OnElementHidden()
	{
		--m_ElementsHiding;

		if(m_ElementsHiding <= 0 && m_OnHideComplete != null)
		{
			m_OnHideComplete();
		}
	}

	private void UpdateCharacter()
	{
		if(m_CurrentCharacter != m_PrevCharacter)
		{
			// Remove any underscores from the name
			string characterName = m_CurrentCharacter.ToString().Replace("_", string.Empty);

			m_PonyName.UpdateText(LocalizationManager.Instance.GetLocalizedString(characterName + "_NAME"));
			// Copies the text the label actually shows, so the shadow always matches it.
			m_PonyNameShadow.UpdateText(m_PonyName.CurrentText);

			// only show the play button and button text if we're not NONE
			if (m_CurrentCharacter == GameEnums.eCharacter.NONE)
			{
				if (m_PrevCharacter != GameEnums.eCharacter.NONE)
				{
					Debug.LogError("I don't know how you did this...  You can't unselect a character...  Congratz?");
				}
			}
			else
			{
				m_PlayButton.gameObject.SetActive(true);
			}
		}
	}

	private void OnButtonClicked()
	{
		if(m_OnPlayClickedCallback != null)
		{
			m_OnPlayClickedCallback();
		}
	}

	private void ResetPositions()
	{
		// Tablets move the scaling anchor to the name's world x, and other devices move the name
		// to the anchor's x. Either way the two line up horizontally.
		bool isTablet = HardwareManager.Instance.IsTablet();
		if(isTablet)
		{
			Vector3 pos = m_ScalingAnchor.transform.position;

			pos.x = m_PonyName.transform.position.x;

			m_ScalingAnchor.transform.position = pos;
		}
		else
		{
			Vector3 pos = m_PonyName.transform.position;

			pos.x = m_ScalingAnchor.transform.position.x;

			m_PonyName.transform.position = pos;
		}
	}
	#endregion
}
