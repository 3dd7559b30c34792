using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static CharacterSelectScene;

// The engine stand-in is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// This Class handles testing the first commit's classes, joined by the example's scene
public class CharacterSelectTests
{
	private readonly StringWriter m_Out = new StringWriter();
	private CharacterSelectScene  m_Scene;

	private CharacterSelectScene Scene(params string[] args)
	{
		Console.SetOut(m_Out);
		return m_Scene = new CharacterSelectScene(args);
	}

	private void Run(params string[] commands)
	{
		Array.ForEach(commands, command => Assert.True(m_Scene.Run(command)));
	}

	private int Printed(string line)
	{
		int count = Regex.Matches(m_Out.ToString(), "^" + line + "$", RegexOptions.Multiline).Count;
		m_Out.GetStringBuilder().Clear();
		return count;
	}

	[Fact]
	public void FirstShowSlidesInTheBoardBouncesTheButtonAndFadesInThePortrait()
	{
		CharacterSelectScene s = Scene();
		Run("select APPLE_JACK", "wait 0.35");
		Assert.Equal("Applejack", s.m_NameShadow.CurrentText);
		Assert.Equal("Apple_Jack_SuperLevel", ArtName(s.m_Badge));
		Assert.Equal("Apple_Jack", ArtName(s.m_Portrait));
		Assert.Equal(0.0f, s.m_PlayButton.transform.localScale.x);
		Assert.Equal(500.0f, s.m_IntroAnchor.localPosition.x);
		Assert.InRange(s.m_GodRays[1].Alpha, 0.01f, 0.99f);

		Run("wait 0.5");
		Assert.False(s.m_Particles.activeSelf);
		Run("wait 0.1");
		Assert.True(s.m_Particles.activeSelf);
		Assert.Equal(0.0f, s.m_IntroAnchor.localPosition.x);
		Assert.Equal(1.0f, s.m_PlayButton.transform.localScale.x);
		Assert.Equal(-250.0f, s.m_Portrait.transform.position.x);
	}

	[Fact]
	public void SwitchingCharacterHidesThenShowsTheNewNameAndArt()
	{
		CharacterSelectScene s = Scene();
		Run("select APPLE_JACK", "wait 1", "select RARITY locked", "wait 0.3");
		Assert.Equal("Applejack", s.m_Name.CurrentText);
		Assert.Equal("Rarity", ArtName(s.m_Portrait));

		Run("wait 1");
		Assert.Equal("Rarity", s.m_Name.CurrentText);
		Assert.Equal("Rarity_Icon", ArtName(s.m_Icon));
		Assert.False(s.m_Badge.gameObject.activeSelf);
	}

	[Fact]
	public void ALockChangeAloneSwapsTheButtonToLockAndKeepsTheName()
	{
		CharacterSelectScene s = Scene();
		Run("select RARITY", "wait 1", "select RARITY locked", "wait 1", "press");
		Assert.False(s.m_PlayIcon.gameObject.activeSelf);
		Assert.Equal(1, Printed("heard: Lock_SFX"));
		Assert.Equal("Rarity", s.m_Name.CurrentText);
		Assert.True(s.m_Particles.activeSelf);
	}

	[Fact]
	public void APressFiresTheCallbackOnlyOnceTheButtonHasBounced()
	{
		Scene();
		Run("select FLUTTERSHY", "wait 0.6", "press");
		Assert.Equal(0, Printed("play clicked"));
		Run("wait 0.5", "press");
		Assert.Equal(1, Printed("play clicked"));
	}

	[Fact]
	public void HidingSendsThePortraitAlongThePathAndCallsBackOnceBothAreDone()
	{
		CharacterSelectScene s = Scene();
		Run("select PINKIE_PIE", "wait 1", "hide", "wait 0.5");
		Assert.Equal(-250.0f, s.m_Portrait.transform.position.x, 1);
		Run("wait 0.5");
		Assert.Equal(0.75f, s.m_ScalingAnchor.localScale.x);
		Assert.Equal(0, Printed("hidden"));

		Run("wait 0.3");
		Assert.Equal(0.5f, s.m_Portrait.transform.localScale.x);
		Assert.Equal(new Vector3(850.0f, -50.0f, 0.0f), s.m_Portrait.transform.position);
		Run("wait 2");
		Assert.Equal(1, Printed("hidden"));
	}

	[Fact]
	public void GodRaysTurnWithTime()
	{
		CharacterSelectScene s = Scene();
		Run("wait 0.5");
		Assert.Equal(100.0f, s.m_RayAnchors[1].localEulerAngles.z, 1);
	}

	[Fact]
	public void TheHintPulsesWithItsVoiceLineAfterInactivityUntilItsLoopsAreDone()
	{
		CharacterSelectScene s = Scene();
		Run("select RAINBOW_DASH", "wait 7.9");
		Assert.Equal(0, Printed("heard: CHAR_SELECT_HINT_1"));
		Run("wait 0.2");
		Assert.Equal(1, Printed("heard: CHAR_SELECT_HINT_1"));
		Assert.NotEqual(1.0f, s.m_PulsingAnchor.localScale.x);

		// Activity mid-pulse restarts the wait; the pulse ending late starts no loop
		Run("select RAINBOW_DASH locked", "wait 8.3");
		Assert.Equal(0, Printed("heard: CHAR_SELECT_HINT_1"));
		Assert.Equal(1.0f, s.m_PulsingAnchor.localScale.x);
		Run("wait 30");
		Assert.Equal(3, Printed("heard: CHAR_SELECT_HINT_1"));

		// The first-time flag starts it at once
		Scene("ftux");
		Run("select RARITY", "wait 3.1");
		Assert.Equal(1, Printed("heard: CHAR_SELECT_HINT_1"));
	}

	[Fact]
	public void ATabletMovesTheAnchorToTheNameAndAPhoneTheNameToTheAnchor()
	{
		Assert.Equal(-150.0f, Scene("2048", "1536", "264").m_ScalingAnchor.position.x);
		Assert.Equal(250.0f, Scene().m_Name.transform.position.x);
	}
}
