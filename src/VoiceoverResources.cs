using UnityEngine;

namespace TelraTia.Voiceovers
{
	// This Class handles the game's voice lines
	public class VoiceoverResources
	{
		// A voice line, its clip named by one of VoiceoverResourcesData's keys
		[System.Serializable]
		public class VoiceoverResource
		{
			public AudioClip m_Clip = null;
		}
	}
}
