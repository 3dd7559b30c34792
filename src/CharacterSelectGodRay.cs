/*
 * Spins the god-ray anchor around z every frame while m_IsRotating is set, which Awake turns on.
 */
using UnityEngine;

// This Class handles the visual transition of the god rays
public class CharacterSelectGodRay : MonoBehaviour 
{
	#region Constants
	private const float MIN_ANGLE = 275.0f;
	private const float MAX_ANGLE = 355.0f;
	#endregion

	#region Inspector Vars
	[SerializeField] private Transform   m_RotationAnchor = null;
	[SerializeField] private BudgeSprite m_Visual = null;

	[SerializeField]  
	private float m_RotationSpeed = 200.0f;
	#endregion

	#region Member Vars
	private bool m_IsRotating = true;
	#endregion

	#region Properties
	private bool IsShowing
	{
		get
		{
			return m_Visual.Alpha > 0.0f;
		}
	}
	#endregion

	#region Unity Functions
	// Use this for initialization
	void Awake () 
	{
		StartRotating();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_IsRotating)
		{
			Vector3 rot = m_RotationAnchor.localEulerAngles;

			// Frame-rate independent: at 200 degrees per second and 60 fps, each frame turns about
			// 3.3 degrees.
			rot.z += Time.deltaTime * m_RotationSpeed;

			m_RotationAnchor.localEulerAngles = rot;
		}
	}

	void OnDestroy()
	{
		iTween.Stop(m_RotationAnchor.gameObject);
	}
	#endregion

	#region Helper Functions
	private void StartRotating()
	{
		m_IsRotating = true;
	}
	#endregion
}
