using UnityEngine;

// This Class handles counting down a time on the frames, then calling m_OnDone
public class Timer
{
	#region Member Vars
	public System.Action m_OnDone = null;

	private float m_Duration  = 0.0f;
	private float m_Elapsed   = 0.0f;
	private bool  m_IsStarted = false;
	#endregion

	#region Properties
	public bool IsStarted
	{
		get
		{
			return m_IsStarted;
		}
	}
	#endregion

	#region Public Functions
	public Timer(float seconds)
	{
		m_Duration = seconds;
	}

	// Counts from zero
	public void Start()
	{
		m_Elapsed   = 0.0f;
		m_IsStarted = true;
	}

	public void Stop()
	{
		m_IsStarted = false;
	}

	public void Restart()
	{
		Stop();
		Start();
	}

	public void Update()
	{
		if(m_IsStarted)
		{
			m_Elapsed += Time.deltaTime;

			if(m_Elapsed >= m_Duration)
			{
				Stop();

				if(m_OnDone != null)
				{
					m_OnDone();
				}
			}
		}
	}
	#endregion
}
