using UnityEngine;
using TelraTia.Voiceovers;

// This Class handles small functions shared across the game
public static class GenericFunctions
{
	#region Public Functions
	public static void PlayVoiceover(VoiceoverResources.VoiceoverResource resource)
	{
		AudioSource.PlayClipAtPoint(resource.m_Clip, Vector3.zero);
	}
	#endregion
}
