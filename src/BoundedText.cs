using UnityEngine;

// This Class handles the text shown on a TextMesh
public class BoundedText : MonoBehaviour
{
	#region Inspector Vars
	[SerializeField] private TextMesh m_TextMesh = null;
	#endregion

	#region Properties
	public string CurrentText { get { return m_TextMesh.text; } }
	#endregion

	#region Public Functions
	public void UpdateText(string text)
	{
		m_TextMesh.text = text;
	}
	#endregion
}
