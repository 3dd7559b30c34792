using UnityEngine;
using System.Collections;

// This Class handles updating and showing and playing the hints on the character select screen
public class CharacterSelectHint : BaseHint 
{
	#region InspectorVars

	[Header("Character Select")]
	[SerializeField] protected GameObject m_PulsingAnchor = null;

	[SerializeField] [Space]
	protected TelraTia.Voiceovers.VoiceoverResources.VoiceoverResource m_VoiceoverResource;
	#endregion 

	#region Member Vars
	private float m_StartingScale  = 1.0f;
	private Timer m_InactivtyTimer = null;
	#endregion

	#region ConstVars
	[SerializeField] [Space]
	protected float m_PunchValue  = 1.1f;
	[SerializeField] protected float m_PunchLength = 1.0f;

	[SerializeField] [Space]
	protected float m_InactivityTime = 5.0f;
	#endregion

	#region Properties
	public bool IsInactive
	{
		get
		{
			// The timer is null until InitializeHint, so this is false before the first StartHint.
			return m_InactivtyTimer != null && m_InactivtyTimer.IsStarted;
		}
	}
	#endregion

	#region unity functions
	protected override void Update()
	{
		base.Update();

		// Keep Updating Timers IF set
		if(m_InactivtyTimer != null)
		{
			// The timer only advances here, so it pauses while this component is disabled.
			m_InactivtyTimer.Update();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		iTween.Stop(m_PulsingAnchor.gameObject);

		if(m_InactivtyTimer != null)
		{
			m_InactivtyTimer.Stop();
			// Drops the callback so a late OnDone can't reach a destroyed object.
			m_InactivtyTimer.m_OnDone = null;
		}
	}
	#endregion

	#region public functions
	public override void StartHint()
	{
		if(!m_IsInitialized)
		{
			InitializeHint();
		}

		// In FTUX mode the hint loop starts at once. Otherwise it waits m_InactivityTime seconds
		// without activity.
		if( SaveManager.Instance.CharacterSelectFTUX )
		{
			OnInactivityEnded();
		}
		else
		{
			ResetInactivity ();
		}
	}

	public override void StopHint()
	{
		ResetScale();

		base.StopHint();

		// Requires InitializeHint to have run, or the timer is null.
		m_InactivtyTimer.Stop();
	}

	public override void EndHint()
	{
		ResetScale();
		
		base.EndHint();
	}

	public void OnActivity()
	{
		// In FTUX mode activity doesn't reset anything, so the hint keeps looping.
		if( !SaveManager.Instance.CharacterSelectFTUX )
		{
			// reset the inactivity timer
			ResetInactivity ();
		}
	}
	#endregion

	#region Helper Functions
	// Initialize timers and pulsing anchor
	protected override void InitializeHint()
	{
		// Only x is captured. ResetScale applies it to x and y and sets z to 1.
		m_StartingScale = m_PulsingAnchor.transform.localScale.x;

		m_InactivtyTimer = new Timer(m_InactivityTime);
		m_InactivtyTimer.m_OnDone = OnInactivityEnded;

		base.InitializeHint();
	}

	protected override void StartHintBehaviour()
	{
		base.StartHintBehaviour();

		if (m_VoiceoverResource != null) {
			GenericFunctions.PlayVoiceover(m_VoiceoverResource);
		}

		// The delegate supplies the name for oncomplete. It is still called by name on this
		// GameObject.
		System.Action onpulsedone = OnHintBehaviourEnded;

		Hashtable args = new Hashtable();
		args.Add("amount", Vector3.one * m_PunchValue);
		args.Add("time", m_PunchLength);

		args.Add("oncompletetarget", this.gameObject);
		args.Add("oncomplete", onpulsedone.Method.Name);

		iTween.PunchScale(m_PulsingAnchor, args);
	}

	private void ResetScale()
	{
		m_PulsingAnchor.transform.localScale = new Vector3(m_StartingScale, m_StartingScale, 1.0f);
	}

	/// <summary>
	/// Reached from the inactivity timer, or directly from StartHint in FTUX mode.
	/// </summary>
	private void OnInactivityEnded()
	{
		// start the looping count from sthe beginning

		// we're starting the loop
		m_IsStarted = true;
		// start the loop count at the beginning
		m_CurrentLoop = 0;
		// wait until the loop delay is up until we start firing
		m_LoopDelayTimer.Start();
	}

	private void ResetInactivity()
	{
		// disable the hint
		if( m_IsStarted )
		{
			// End a running hint first so the pulse and loop stop before the wait starts over.
			EndHint();
		}
		
		// reset the inactivity timer
		m_InactivtyTimer.Restart();
	}
	#endregion
}
