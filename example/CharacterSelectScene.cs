using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using TelraTia.Voiceovers;

// This Class handles the engine's part of the character select screen: it builds the objects that the
// scene would hold, wires them as the inspector would, runs frames and sends clicks. Art and clips
// are blank placeholders with names.
public class CharacterSelectScene
{
	#region Constants
	public const float FRAME_TIME = 1.0f / 60.0f;

	private const BindingFlags ANY_FIELD = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	#endregion

	#region Member Vars
	public GameObject                 m_BoardRoot  = null;
	public GameObject                 m_GiantRoot  = null;
	public CharacterSelectDetailBoard m_Board      = null;
	public CharacterSelectPlayButton  m_PlayButton = null;
	public CharacterSelectHint        m_Hint       = null;
	public BoundedText                m_Name       = null;
	public BoundedText                m_NameShadow = null;
	public Transform                  m_ScalingAnchor = null;
	public Transform                  m_IntroAnchor   = null;
	public Transform                  m_PulsingAnchor = null;
	public BudgeSprite                m_ButtonBack = null;
	public BudgeSprite                m_PlayIcon   = null;
	public BudgeSprite                m_LockIcon   = null;
	public BudgeSprite                m_Panel      = null;
	public BudgeSprite                m_Icon       = null;
	public BudgeSprite                m_IconLock   = null;
	public BudgeSprite                m_Badge      = null;
	public GameObject                 m_Particles  = null;
	public BudgeSprite                m_Portrait   = null;
	public BudgeSprite[]              m_GodRays    = new BudgeSprite[2];
	public Transform[]                m_RayAnchors = new Transform[2];
	public BezierPath                 m_ExitPath   = null;
	#endregion

	#region Public Functions
	/// <summary>
	/// Arguments: [WIDTH HEIGHT DPI] [ftux]. With no screen given it is a phone.
	/// </summary>
	public CharacterSelectScene(string[] args)
	{
		bool hasScreen = args.Length >= 3;
		Screen.width  = hasScreen ? int.Parse(args[0]) : 750;
		Screen.height = hasScreen ? int.Parse(args[1]) : 1334;
		Screen.dpi    = hasScreen ? float.Parse(args[2], CultureInfo.InvariantCulture) : 326.0f;

		SaveManager.Instance.CharacterSelectFTUX = Array.IndexOf(args, "ftux") >= 0;

		BuildBoard();
		BuildGiantVisual();

		Engine.Load(m_BoardRoot, m_GiantRoot);

		m_Board.Initialize(() => Console.WriteLine("play clicked"));
	}

	/// <summary>
	/// One command: select CHARACTER [locked], press, hide or wait SECONDS. False when it was not
	/// understood; a one-line message then says why.
	/// </summary>
	public bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string   command = words.Length > 0 ? words[0] : "";
		float    seconds;
		GameEnums.eCharacter character;

		if(command == "select" && (words.Length == 2 || (words.Length == 3 && words[2] == "locked")))
		{
			if(!Enum.TryParse(words[1], true, out character) || !Enum.IsDefined(character))
			{
				Console.WriteLine("unknown character: " + words[1]);
				return false;
			}
			m_Board.ChangeCharacter(character, words.Length == 3);
		}
		else if(command == "press" && words.Length == 1)
		{
			Engine.Click(m_PlayButton.gameObject);
		}
		else if(command == "hide" && words.Length == 1)
		{
			m_Board.Hide(() => Console.WriteLine("hidden"));
		}
		else if(command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0.0f)
		{
			Wait(seconds);
		}
		else
		{
			Console.WriteLine("unknown command: " + line + " (select CHARACTER [locked], press, hide, wait SECONDS)");
			return false;
		}
		return true;
	}

	// Frames at a fixed step
	public void Wait(float seconds)
	{
		for(int frames = (int)Math.Round(seconds / FRAME_TIME); frames > 0; --frames)
		{
			Engine.Step(FRAME_TIME);
		}
	}

	// What the screen shows
	public string Describe()
	{
		BudgeSprite image = m_LockIcon.gameObject.activeSelf ? m_LockIcon : m_PlayIcon;

		return string.Join("\n",
			FormattableString.Invariant($"name: {m_Name.CurrentText} | shadow: {m_NameShadow.CurrentText}"),
			FormattableString.Invariant($"button: {(m_PlayButton.gameObject.activeSelf ? ArtName(image) : "(inactive)")}, scale {m_PlayButton.transform.localScale.x:0.00}, enabled {Get(m_PlayButton, "m_IsEnabled")}, pulse {m_PulsingAnchor.localScale.x:0.00}, alpha {m_ButtonBack.Alpha:0.00}"),
			FormattableString.Invariant($"board: slide x {m_IntroAnchor.localPosition.x:0.0}, scale {m_ScalingAnchor.localScale.x:0.00}, panel alpha {m_Panel.Alpha:0.00}, particles {(m_Particles.activeSelf ? "on" : "off")}"),
			FormattableString.Invariant($"icon: {ArtName(m_Icon)}{(m_IconLock.gameObject.activeSelf ? " locked" : "")}, alpha {m_Icon.Alpha:0.00} | badge: {(m_Badge.gameObject.activeSelf ? ArtName(m_Badge) : "(hidden)")}"),
			FormattableString.Invariant($"portrait: {ArtName(m_Portrait)} at {m_Portrait.transform.position}, scale {m_Portrait.transform.localScale.x:0.00}, alpha {m_Portrait.Alpha:0.00}"),
			FormattableString.Invariant($"god rays: alpha {m_GodRays[0].Alpha:0.00}, rotation {m_RayAnchors[0].localEulerAngles.z:0.0}"));
	}

	public static string ArtName(BudgeSprite sprite)
	{
		return (string)Get(sprite, "m_SpriteName");
	}

	// As the scene closes
	public void Destroy()
	{
		Engine.Destroy(m_BoardRoot);
		Engine.Destroy(m_GiantRoot);
	}
	#endregion

	#region Helper Functions
	private void BuildBoard()
	{
		m_BoardRoot = new GameObject("DetailBoard");
		m_Board     = m_BoardRoot.AddComponent<CharacterSelectDetailBoard>();

		m_ScalingAnchor = Make("ScalingAnchor", m_BoardRoot.transform, 250.0f, -200.0f).transform;
		m_ButtonBack    = Sprite("ButtonBack", m_ScalingAnchor, "Button_Back");

		m_PlayButton    = Make("PlayButton", m_ScalingAnchor, 0.0f, 0.0f).AddComponent<CharacterSelectPlayButton>();
		m_PulsingAnchor = Make("ButtonScale", m_PlayButton.transform, 0.0f, 0.0f).transform;
		m_PlayIcon      = Sprite("PlayIcon", m_PulsingAnchor, "Play_Up");
		m_LockIcon      = Sprite("LockIcon", m_PulsingAnchor, "Lock_Up");
		m_LockIcon.gameObject.SetActive(false);

		m_Hint = Make("Hint", m_PlayButton.transform, 0.0f, 0.0f).AddComponent<CharacterSelectHint>();
		VoiceoverResources.VoiceoverResource voiceover = new VoiceoverResources.VoiceoverResource();
		voiceover.m_Clip = Clip(VoiceoverResourcesData.CHAR_SELECT_HINT_1);
		Set(m_Hint, "m_PulsingAnchor", m_PulsingAnchor.gameObject);
		Set(m_Hint, "m_VoiceoverResource", voiceover);

		Set(m_PlayButton, "m_ScalingAnchor", m_PulsingAnchor);
		Set(m_PlayButton, "m_PlayButtonIcon", m_PlayIcon);
		Set(m_PlayButton, "m_LockButtonIcon", m_LockIcon);
		Set(m_PlayButton, "m_Hint", m_Hint);
		Set(m_PlayButton, "m_LockButtonFiredSFX", Clip("Lock_SFX"));
		Set(m_PlayButton, "m_PlaySFX", Clip("Play_SFX"));

		m_IntroAnchor = Make("IntroAnchor", m_BoardRoot.transform, 0.0f, 0.0f).transform;
		m_Name        = Text("Name", m_IntroAnchor, -150.0f, 200.0f);
		m_NameShadow  = Text("NameShadow", m_Name.transform, 3.0f, -3.0f);
		m_Panel       = Sprite("Panel", m_IntroAnchor, "Detail_Panel");

		PonyIconWrapper iconWrapper = Make("Icon", m_IntroAnchor, -300.0f, 200.0f).AddComponent<PonyIconWrapper>();
		m_Icon     = Sprite("IconArt", iconWrapper.transform, "");
		m_IconLock = Sprite("IconLock", iconWrapper.transform, "Icon_Lock");
		Set(iconWrapper, "m_Icon", m_Icon);
		Set(iconWrapper, "m_LockOverlay", m_IconLock.gameObject);
		m_IconLock.gameObject.SetActive(false);

		PonySuperLevelVisual superLevel = Make("SuperLevel", m_IntroAnchor, -300.0f, 100.0f).AddComponent<PonySuperLevelVisual>();
		m_Badge = Sprite("Badge", superLevel.transform, "");
		Set(superLevel, "m_Badge", m_Badge);

		m_Particles = Make("Particles", m_BoardRoot.transform, 250.0f, -200.0f);
		m_Particles.SetActive(false);

		Set(m_Board, "m_ScalingAnchor", m_ScalingAnchor);
		Set(m_Board, "m_IntroAnchor", m_IntroAnchor);
		Set(m_Board, "m_PonyName", m_Name);
		Set(m_Board, "m_PonyNameShadow", m_NameShadow);
		Set(m_Board, "m_PlayButton", m_PlayButton);
		Set(m_Board, "m_IconWrapper", iconWrapper);
		Set(m_Board, "m_ButtonSprites", new BudgeSprite[] { m_ButtonBack, m_PlayIcon, m_LockIcon });
		Set(m_Board, "m_Particles", m_Particles);
		Set(m_Board, "m_PonySuperLevelVisual", superLevel);
	}

	private void BuildGiantVisual()
	{
		m_GiantRoot = Make("GiantVisual", null, -250.0f, 0.0f);
		CharacterSelectGiantVisual giantVisual = m_GiantRoot.AddComponent<CharacterSelectGiantVisual>();

		m_Portrait = Sprite("Portrait", m_GiantRoot.transform, "");

		GameObject trail = Make("Trail", m_GiantRoot.transform, 0.0f, 0.0f);
		trail.SetActive(false);

		for(int i = 0; i < m_GodRays.Length; ++i)
		{
			CharacterSelectGodRay godRay = Make("GodRay", m_GiantRoot.transform, 0.0f, 0.0f).AddComponent<CharacterSelectGodRay>();
			m_RayAnchors[i] = Make("RotationAnchor", godRay.transform, 0.0f, 0.0f).transform;
			m_GodRays[i]    = Sprite("Rays", m_RayAnchors[i], "God_Rays");
			Set(godRay, "m_RotationAnchor", m_RayAnchors[i]);
			Set(godRay, "m_Visual", m_GodRays[i]);
		}

		m_ExitPath = Make("ExitPath", m_GiantRoot.transform, 0.0f, 0.0f).AddComponent<BezierPath>();
		Set(m_ExitPath, "m_ControlPoints", new Transform[]
		{
			Make("Start", m_ExitPath.transform, 0.0f, 0.0f).transform,
			Make("Rise", m_ExitPath.transform, 200.0f, 300.0f).transform,
			Make("Over", m_ExitPath.transform, 600.0f, 350.0f).transform,
			Make("End", m_ExitPath.transform, 1100.0f, -50.0f).transform
		});

		Set(giantVisual, "m_GiantVisual", m_Portrait);
		Set(giantVisual, "m_Trail", trail);
		Set(giantVisual, "m_GodRays", m_GodRays);
		Set(giantVisual, "m_ExitPath", m_ExitPath);
		Set(m_Board, "m_GiantVisual", giantVisual);
	}

	private static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0.0f);
		return go;
	}

	private static BudgeSprite Sprite(string name, Transform parent, string art)
	{
		BudgeSprite sprite = Make(name, parent, 0.0f, 0.0f).AddComponent<BudgeSprite>();
		Set(sprite, "m_SpriteName", art);
		return sprite;
	}

	private static BoundedText Text(string name, Transform parent, float x, float y)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<TextMesh>();
		return go.AddComponent<BoundedText>();
	}

	private static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	// The inspector's part: serialized fields are private
	private static void Set(object target, string field, object value)
	{
		Field(target, field).SetValue(target, value);
	}

	private static object Get(object target, string field)
	{
		return Field(target, field).GetValue(target);
	}

	private static FieldInfo Field(object target, string field)
	{
		for(Type t = target.GetType(); ; t = t.BaseType)
		{
			FieldInfo info = t.GetField(field, ANY_FIELD);
			if(info != null)
			{
				return info;
			}
		}
	}
	#endregion
}
