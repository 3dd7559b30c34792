using UnityEngine;

// This Class handles the text shown on its object's TextMesh
public class BoundedText : MonoBehaviour
{
	#region Member Vars
	private TextMesh m_TextMesh = null;
	#endregion

	#region Properties
	public string CurrentText
	{
		get
		{
			return m_TextMesh.text;
		}
	}
	#endregion

	#region Unity Functions
	void Awake()
	{
		m_TextMesh = GetComponent<TextMesh>();
	}
	#endregion

	#region Public Functions
	public void UpdateText(string text)
	{
		m_TextMesh.text = text;
	}
	#endregion
}
