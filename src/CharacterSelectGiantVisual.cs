/*
 * Animates the giant character image and its god rays on behalf of the detail board, reading the
 * current and previous character from it. A first selection fades the rays in and slides the image
 * in from an offset. A later change fades the image out and then slides the new sprite in. Exit
 * fades the rays and flies the shrinking image along a Bezier path. Initialize must run before
 * UpdateCharacrer, because that method reads the board.
 */
using UnityEngine;
using System.Collections;
using TelraTia.Extensions;

// This Class handles the visuals of the giant pony image
public class CharacterSelectGiantVisual : MonoBehaviour 
{
	#region Constants
	protected const float GIANT_VISUAL_INTRO_DELAY = 0.1f;
	protected const float GOD_RAYS_TRANSITION_DELAY = 0.2f;
	protected const float EXIT_DELAY = 0.5f;
	protected const float EXIT_TIME  = 0.75f;
	protected const float EXIT_SCALE = 0.5f;
	#endregion

	#region Inspector Vars
	[SerializeField] private BudgeSprite m_GiantVisual    = null;
	[SerializeField] private GameObject  m_Trail          = null;
	[SerializeField] private BudgeSprite[] m_GodRays      = null;
	[SerializeField] private BezierPath  m_ExitPath   	= null;

	[SerializeField] [Space]
	private float m_HiddenOffset = -650.0f;
	#endregion

	#region Member Vars
	/// <summary>
	/// World x recorded in Awake; the intro slide always ends here.
	/// </summary>
	private float m_StartingPos = 0.0f;

	private CharacterSelectDetailBoard m_DetailBoard = null;
	private System.Action m_OnFadeCompleteCallback 	= null;
	private System.Action m_OnExitCompleteCallback 	= null;
	#endregion	

	#region Properties

	private bool HasDoneInitialFade
	{
		get
		{
			// Reads only the first ray, so at least one must be assigned. Exit fades the rays back
			// to 0, after which this reads false again.
			return m_GodRays[0].Alpha > 0.0f;
		}
	}
	#endregion	

	#region Unity Functions
	void Awake()
	{
		m_StartingPos = m_GiantVisual.transform.position.x;
	}
	
	void OnDestroy()
	{
		iTween.Stop(this.gameObject);
	}
	#endregion

	#region Public Functions
	public void Initialize(CharacterSelectDetailBoard detailBoard, System.Action onFadeComplete)
	{
		m_DetailBoard				 	= detailBoard;
		m_OnFadeCompleteCallback 	= onFadeComplete;		

		OnGodRayFadeUpdate(0.0f);
		OnGiantVisualFadeUpdate(0.0f);
	}

	public void UpdateCharacrer()
	{
		// NONE does nothing. A previous character means fade out, then slide in. With no previous
		// character, a first fade runs only if the rays are still hidden, and otherwise the intro
		// starts at once.
		if(m_DetailBoard.CurrentCharacter != GameEnums.eCharacter.NONE) 
		{
			if(m_DetailBoard.PreviousCharacter != GameEnums.eCharacter.NONE)
			{
				StartGiantVisualFadeOut();
			}            
			else if(!HasDoneInitialFade)
			{
				InitialFadeIn();
			}            
			else 
			{
				OnGiantVisualFadeOutComplete();
			}
		}
	}

	public void Exit(System.Action onExitComplete)
	{
		m_OnExitCompleteCallback = onExitComplete;

		m_Trail.SetActive(true);

		Hashtable args = new Hashtable();

		args.Add("time", 0.25f);

		args.Add("from", 1.0f);
		args.Add("to", 0.0f);
		args.Add("easeType", iTween.EaseType.easeOutSine);

		args.Add("onupdate", "OnGodRayFadeUpdate");
		
		// Rays fade out over 0.25 s straight away. The path flight starts after EXIT_DELAY (0.5 s)
		// and lasts EXIT_TIME (0.75 s), so the whole exit takes about 1.25 s.
		iTween.ValueTo(this.gameObject, args);

		OnGodRayFadeUpdate(1.0f);

		// Must run before GetPointOnPath is sampled in OnGiantExitUpdate.
		m_ExitPath.PreCalculatePoints();

		args = new Hashtable ();

		args.Add("time", EXIT_TIME);
		args.Add("delay", EXIT_DELAY);

		args.Add("from", 0.0f);
		args.Add("to", 1.0f);
		args.Add("easeType", iTween.EaseType.easeInSine);

		args.Add("onupdate", "OnGiantExitUpdate");
		args.Add("oncomplete", "OnExitComplete");

		iTween.ValueTo(this.gameObject, args);

		// Places the image at the path's start at once, so the path should begin near where the
		// image rests.
		OnGiantExitUpdate(0.0f);
	}

	#endregion

	#region Helper Functions
	private void StartGiantVisualIntro(float delay = 0.0f)
	{
		// The sprite is swapped while the image is off-screen, before the slide starts.
		m_GiantVisual.SwitchSprite(m_DetailBoard.CurrentCharacter.ToString().EnumToAssetName());

		OnGiantVisualFadeUpdate(1.0f);

		Hashtable args = new Hashtable();

		args.Add("time", 0.6f);
		args.Add("delay", delay);

		args.Add("from", 0.0f);
		args.Add("to", 1.0f);
		args.Add("easeType", iTween.EaseType.easeOutElastic);

		args.Add("onupdate", "OnGiantVisualIntroUpdate");
		args.Add("oncomplete", "OnGiantVisualIntroComplete");

		iTween.ValueTo(this.gameObject, args);

		OnGiantVisualIntroUpdate(0.0f);
	}

	private void StartGiantVisualFadeOut()
	{
		Hashtable args = new Hashtable();

		args.Add("time", 0.25f);

		args.Add("from", 1.0f);
		args.Add("to", 0.0f);
		args.Add("easeType", iTween.EaseType.easeInSine);

		args.Add("onupdate", "OnGiantVisualFadeUpdate");
		args.Add("oncomplete", "OnGiantVisualFadeOutComplete");

		iTween.ValueTo(this.gameObject, args);

		OnGiantVisualFadeUpdate(1.0f);
	}

	private void InitialFadeIn()
	{
		// The image starts after 0.1 s and the rays fade in after 0.2 s.
		StartGiantVisualIntro(GIANT_VISUAL_INTRO_DELAY);

		Hashtable args = new Hashtable();

		args.Add("time", 0.25f);
		args.Add("delay", GOD_RAYS_TRANSITION_DELAY);

		args.Add("from", 0.0f);
		args.Add("to", 1.0f);
		args.Add("easeType", iTween.EaseType.easeOutSine);

		args.Add("onupdate", "OnGodRayFadeUpdate");

		iTween.ValueTo(this.gameObject, args);

		OnGodRayFadeUpdate(0.0f);
	}

	private void OnGiantExitUpdate(float ratio)
	{
		// Example: a ratio of 0.5 gives a scale of 0.75 and the path point at parameter 0.5.
		float scaleV = Mathf.Lerp(1.0f, EXIT_SCALE, ratio);

		m_GiantVisual.transform.localScale = new Vector3(scaleV, scaleV, 1.0f);

		m_GiantVisual.transform.position = m_ExitPath.GetPointOnPath(ratio, Space.World);
	}

	private void OnGiantVisualIntroUpdate(float ratio)
	{
		Vector3 pos = m_GiantVisual.transform.position;

		// LerpUnclamped lets easeOutElastic overshoot past the home x. Example with a start of 100
		// and an offset of -650: a ratio of 0 gives -550 and a ratio of 1 gives 100.
		pos.x = Mathf.LerpUnclamped(m_StartingPos + m_HiddenOffset, m_StartingPos, ratio);

		m_GiantVisual.transform.position = pos;
	}

	private void OnGiantVisualFadeUpdate(float ratio)
	{
		m_GiantVisual.Alpha = ratio;

		// Alpha and scale move together: a ratio of 0 gives a scale of 0.75, and 1 gives full
		// size.
		float scaleV = Mathf.Lerp(EXIT_TIME, 1.0f, ratio);

		m_GiantVisual.transform.localScale = new Vector3(scaleV,scaleV, 1.0f);
	}

	private void OnGodRayFadeUpdate(float ratio)
	{
		for(int i = 0;i < m_GodRays.Length; ++i)
		{
			m_GodRays[i].Alpha = ratio;
		}
	}

	private void OnGiantVisualIntroComplete()
	{
		// Snaps to the exact home x after the elastic motion ends.
		OnGiantVisualIntroUpdate(1.0f);

		if(m_OnFadeCompleteCallback != null)
		{
			m_OnFadeCompleteCallback();
		}
	}

	private void OnGiantVisualFadeOutComplete()
	{
		if(m_DetailBoard.CurrentCharacter == GameEnums.eCharacter.NONE)
		{
			m_GiantVisual.gameObject.SetActive(false);
		}
		else
		{
			StartGiantVisualIntro(0.0f);
		}
	}

	private void OnExitComplete()
	{
		if(m_OnExitCompleteCallback != null)
		{
			m_OnExitCompleteCallback();
		}
	}
	#endregion
}
