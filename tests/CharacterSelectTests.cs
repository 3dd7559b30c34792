using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using TelraTia.Extensions;
using Xunit;

// The engine stand-in is static, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// This Class handles testing the character select screen through the example's scene
public class CharacterSelectTests : IDisposable
{
	#region Member Vars
	private readonly StringWriter m_Out = new StringWriter();
	private readonly TextWriter   m_ConsoleOut = Console.Out;
	private CharacterSelectScene  m_Scene = null;
	#endregion

	public CharacterSelectTests()
	{
		Console.SetOut(m_Out);
	}

	public void Dispose()
	{
		Console.SetOut(m_ConsoleOut);
	}

	#region Helper Functions
	private CharacterSelectScene Scene(params string[] args)
	{
		m_Scene = new CharacterSelectScene(args);
		return m_Scene;
	}

	private void Run(params string[] commands)
	{
		foreach(string command in commands)
		{
			Assert.True(m_Scene.Run(command), command);
		}
	}

	// How often a line was printed since the last call
	private int Printed(string line)
	{
		int count = Regex.Matches(m_Out.ToString(), "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
		m_Out.GetStringBuilder().Clear();
		return count;
	}
	#endregion

	[Fact]
	public void FirstShowSlidesInTheBoardBouncesTheButtonAndFadesInThePortrait()
	{
		CharacterSelectScene s = Scene();
		Run("select APPLE_JACK");

		Assert.Equal("Applejack", s.m_Name.CurrentText);
		Assert.Equal("Applejack", s.m_NameShadow.CurrentText);
		Assert.Equal("Apple_Jack", CharacterSelectScene.ArtName(s.m_Portrait));
		Assert.Equal("Apple_Jack_SuperLevel", CharacterSelectScene.ArtName(s.m_Badge));
		Assert.Equal(1.0f, s.m_Portrait.Alpha);
		Assert.Equal(0.0f, s.m_GodRays[1].Alpha);

		Run("wait 0.35");
		Assert.Equal(0.0f, s.m_PlayButton.transform.localScale.x);
		Assert.Equal(500.0f, s.m_IntroAnchor.localPosition.x);
		Assert.True(s.m_GodRays[1].Alpha > 0.0f);

		Run("wait 0.5");
		Assert.False(s.m_Particles.activeSelf);
		Assert.Equal(1.0f, s.m_GodRays[1].Alpha);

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
		Run("select APPLE_JACK", "wait 1", "select RARITY locked", "wait 0.15");
		Assert.InRange(s.m_Portrait.Alpha, 0.01f, 0.99f);
		Assert.Equal("Apple_Jack", CharacterSelectScene.ArtName(s.m_Portrait));

		Run("wait 0.15");
		Assert.Equal("Applejack", s.m_Name.CurrentText);
		Assert.Equal("Rarity", CharacterSelectScene.ArtName(s.m_Portrait));

		Run("wait 1");
		Assert.Equal("Rarity", s.m_Name.CurrentText);
		Assert.Equal("Rarity_Icon", CharacterSelectScene.ArtName(s.m_Icon));
		Assert.False(s.m_Badge.gameObject.activeSelf);
		Assert.Equal(1.0f, s.m_Panel.Alpha);
	}

	[Fact]
	public void ALockChangeAloneSwapsTheButtonToLockAndKeepsTheName()
	{
		CharacterSelectScene s = Scene();
		Run("select RARITY", "wait 1", "select RARITY locked", "wait 1", "press");

		Assert.Equal("Lock_Up", CharacterSelectScene.ArtName(s.m_LockIcon));
		Assert.True(s.m_LockIcon.gameObject.activeSelf);
		Assert.False(s.m_PlayIcon.gameObject.activeSelf);
		Assert.Equal(1, Printed("heard: Lock_SFX"));
		Assert.Equal("Rarity", s.m_Name.CurrentText);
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
		Run("select PINKIE_PIE", "wait 1", "hide", "wait 1");
		Assert.Equal(0, Printed("hidden"));

		Run("wait 0.3");
		Assert.Equal(1, Printed("hidden"));
		Assert.Equal(0.5f, s.m_Portrait.transform.localScale.x);
		Assert.Equal(new Vector3(850.0f, -50.0f, 0.0f), s.m_Portrait.transform.position);
		Assert.Equal(0.0f, s.m_GodRays[0].Alpha);
		Assert.Equal(0.75f, s.m_ScalingAnchor.localScale.x);

		Run("wait 2");
		Assert.Equal(0, Printed("hidden"));
	}

	[Fact]
	public void GodRaysTurnWithTime()
	{
		CharacterSelectScene s = Scene();
		Run("wait 0.5");
		Assert.Equal(100.0f, s.m_RayAnchors[1].localEulerAngles.z, 1);

		Run("wait 1.5");
		Assert.Equal(40.0f, s.m_RayAnchors[1].localEulerAngles.z, 1);
	}

	[Fact]
	public void TheHintPulsesWithItsVoiceLineAfterInactivityAndActivityRestartsTheWait()
	{
		CharacterSelectScene s = Scene();
		Run("select RAINBOW_DASH", "wait 7.9");
		Assert.Equal(0, Printed("heard: CHAR_SELECT_HINT_1"));

		Run("wait 0.2");
		Assert.Equal(1, Printed("heard: CHAR_SELECT_HINT_1"));
		Assert.NotEqual(1.0f, s.m_PulsingAnchor.localScale.x);

		// Activity mid-pulse ends the run; the pulse ending late starts no loop
		Run("select RAINBOW_DASH locked", "wait 8.3");
		Assert.Equal(0, Printed("heard: CHAR_SELECT_HINT_1"));
		Assert.Equal(1.0f, s.m_PulsingAnchor.localScale.x);

		Run("wait 0.3");
		Assert.Equal(1, Printed("heard: CHAR_SELECT_HINT_1"));
	}

	[Fact]
	public void TheFirstTimeFlagStartsTheHintAtOnce()
	{
		Scene("ftux");
		Run("select RARITY", "wait 3.1");
		Assert.Equal(1, Printed("heard: CHAR_SELECT_HINT_1"));
	}

	[Fact]
	public void TheHintStopsAfterItsLoops()
	{
		Scene();
		Run("select RARITY", "wait 30");
		Assert.Equal(3, Printed("heard: CHAR_SELECT_HINT_1"));
	}

	[Fact]
	public void ATabletMovesTheAnchorToTheNameAndAPhoneTheNameToTheAnchor()
	{
		CharacterSelectScene tablet = Scene("2048", "1536", "264");
		Assert.Equal(-150.0f, tablet.m_ScalingAnchor.position.x);
		Assert.Equal(-150.0f, tablet.m_Name.transform.position.x);

		CharacterSelectScene phone = Scene("750", "1334", "326");
		Assert.Equal(250.0f, phone.m_ScalingAnchor.position.x);
		Assert.Equal(250.0f, phone.m_Name.transform.position.x);
	}

	[Fact]
	public void TheTimerCallsBackOnceWhenItsTimeIsUp()
	{
		int done = 0;
		Timer timer = new Timer(1.0f);
		timer.m_OnDone = () => ++done;
		Engine.Load();

		Engine.Step(0.6f);
		timer.Update();
		timer.Start();
		Engine.Step(0.6f);
		timer.Update();
		Assert.Equal(0, done);

		timer.Restart();
		timer.Update();
		Assert.Equal(0, done);
		timer.Update();
		Assert.Equal(1, done);
		Assert.False(timer.IsStarted);

		timer.Update();
		Assert.Equal(1, done);
	}

	[Fact]
	public void AssetNamesCapitaliseEachWord()
	{
		Assert.Equal("Apple_Jack", "APPLE_JACK".EnumToAssetName());
		Assert.Equal("Twilight_Sparkle", GameEnums.eCharacter.TWILIGHT_SPARKLE.ToString().EnumToAssetName());
		Assert.Equal("Rarity", "RARITY".EnumToAssetName());
	}

	[Fact]
	public void ThePathRunsFromItsFirstToItsLastControlPoint()
	{
		CharacterSelectScene s = Scene();
		s.m_ExitPath.PreCalculatePoints();

		Assert.Equal(new Vector3(0.0f, 0.0f, 0.0f), s.m_ExitPath.GetPointOnPath(0.0f, Space.Self));
		Assert.Equal(new Vector3(1100.0f, -50.0f, 0.0f), s.m_ExitPath.GetPointOnPath(1.0f, Space.Self));
		Assert.Equal(new Vector3(-250.0f, 0.0f, 0.0f), s.m_ExitPath.GetPointOnPath(0.0f, Space.World));
		Assert.Equal(new Vector3(850.0f, -50.0f, 0.0f), s.m_ExitPath.GetPointOnPath(1.0f, Space.World));
	}
}
