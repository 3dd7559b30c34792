using UnityEngine;

// This Class handles counting down a time on the frames, then calling m_OnDone
public class Timer
{
	#region Member Vars
	public System.Action m_OnDone = null;

	private float m_Duration = 0.0f;
	private float m_Elapsed  = 0.0f;
	#endregion

	#region Properties
	public bool IsStarted { get; private set; }
	#endregion

	#region Public Functions
	public Timer(float seconds)
	{
		m_Duration = seconds;
	}

	// Counts from zero
	public void Start()
	{
		m_Elapsed = 0.0f;
		IsStarted = true;
	}

	public void Stop()
	{
		IsStarted = false;
	}

	public void Restart()
	{
		Start();
	}

	public void Update()
	{
		if(IsStarted && (m_Elapsed += Time.deltaTime) >= m_Duration)
		{
			Stop();
			m_OnDone?.Invoke();
		}
	}
	#endregion
}
