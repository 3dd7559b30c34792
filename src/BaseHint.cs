/*
 * Runs a hint as repeated loops. StartHint lazily builds a timer whose expiry calls
 * StartHintBehaviour. A subclass overrides that method and calls OnHintBehaviourEnded when its
 * behaviour finishes, which either rearms the timer or ends the run. Update must keep ticking the
 * timer.
 */
using UnityEngine;

// This Class handles a hint's loops: wait the loop delay, then run the behaviour
public class BaseHint : MonoBehaviour
{
	#region Inspector Vars
	[Header("Hint")]
	[SerializeField] protected float m_LoopDelay     = 3.0f;
	[SerializeField] protected int   m_NumberOfLoops = 3;
	#endregion

	#region Member Vars
	protected bool  m_IsInitialized  = false;
	protected bool  m_IsStarted      = false;
	protected int   m_CurrentLoop    = 0;
	protected Timer m_LoopDelayTimer = null;
	#endregion

	#region Properties
	public bool IsStarted { get { return m_IsStarted; } }
	#endregion

	#region Unity Functions
	protected virtual void Update()
	{
		// The timer is null until the first StartHint, so nothing ticks before then.
		m_LoopDelayTimer?.Update();
	}

	protected virtual void OnDestroy()
	{
	}
	#endregion

	#region Public Functions
	public virtual void StartHint()
	{
		if(!m_IsInitialized)
		{
			InitializeHint();
		}

		m_IsStarted   = true;
		m_CurrentLoop = 0;
		m_LoopDelayTimer.Start();
	}

	public virtual void StopHint()
	{
		m_IsStarted = false;
		m_LoopDelayTimer.Stop();
	}

	// Ends this run, so the hint can start again
	public virtual void EndHint()
	{
		m_IsStarted   = false;
		m_CurrentLoop = 0;
		m_LoopDelayTimer.Stop();
	}
	#endregion

	#region Helper Functions
	protected virtual void InitializeHint()
	{
		// The timer is built once, so m_LoopDelay is read only on the first start.
		m_LoopDelayTimer = new Timer(m_LoopDelay);
		m_LoopDelayTimer.m_OnDone = StartHintBehaviour;

		m_IsInitialized = true;
	}

	protected virtual void StartHintBehaviour()
	{
	}

	// Not counted once the run has ended
	protected void OnHintBehaviourEnded()
	{
		if(m_IsStarted)
		{
			++m_CurrentLoop;

			// For example, with 3 loops, the third ended behaviour brings the count to 3 and ends
			// the hint.
			if(m_CurrentLoop < m_NumberOfLoops)
			{
				m_LoopDelayTimer.Start();
			}
			else
			{
				EndHint();
			}
		}
	}
	#endregion
}
