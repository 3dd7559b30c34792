using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using TelraTia.Voiceovers;

// This Class handles the engine's part: the scene's objects, wired as the inspector would, frames and clicks
public class CharacterSelectScene
{
	#region Constants
	private const float FRAME_TIME = 1.0f / 60.0f;
	#endregion

	#region Member Vars
	public CharacterSelectDetailBoard m_Board;
	public CharacterSelectPlayButton m_PlayButton;
	public BoundedText m_Name, m_NameShadow;
	public GameObject m_GiantRoot, m_Particles;
	public Transform m_ScalingAnchor, m_IntroAnchor, m_PulsingAnchor;
	public BudgeSprite m_PlayIcon, m_LockIcon, m_Panel, m_Icon, m_Badge, m_Portrait;
	public BudgeSprite[] m_GodRays = new BudgeSprite[2];
	public Transform[] m_RayAnchors = new Transform[2];
	public BezierPath m_ExitPath;
	#endregion

	#region Public Functions
	// Arguments: [WIDTH HEIGHT DPI] [ftux]
	public CharacterSelectScene(string[] args)
	{
		bool hasScreen = args.Length >= 3;
		Screen.width = hasScreen ? int.Parse(args[0]) : 750;
		Screen.height = hasScreen ? int.Parse(args[1]) : 1334;
		Screen.dpi = hasScreen ? float.Parse(args[2], CultureInfo.InvariantCulture) : 326.0f;
		SaveManager.Instance.CharacterSelectFTUX = Array.IndexOf(args, "ftux") >= 0;

		// The giant portrait
		m_GiantRoot = Make(null, -250.0f, 0.0f).gameObject;
		m_Portrait = Sprite(m_GiantRoot.transform, "");
		GameObject trail = Make(m_GiantRoot.transform).gameObject;
		trail.SetActive(false);
		for(int i = 0; i < m_GodRays.Length; ++i)
		{
			Transform godRay = Make(m_GiantRoot.transform);
			m_RayAnchors[i] = Make(godRay);
			m_GodRays[i] = Sprite(m_RayAnchors[i], "God_Rays");
			Wire(godRay.gameObject.AddComponent<CharacterSelectGodRay>(), "m_RotationAnchor", m_RayAnchors[i], "m_Visual", m_GodRays[i]);
		}
		Transform path = Make(m_GiantRoot.transform);
		m_ExitPath = Wire(path.gameObject.AddComponent<BezierPath>(), "m_ControlPoints",
			new[] { Make(path), Make(path, 200.0f, 300.0f), Make(path, 600.0f, 350.0f), Make(path, 1100.0f, -50.0f) });

		// The detail board
		Transform board = Make(null);
		m_ScalingAnchor = Make(board, 250.0f, -200.0f);
		m_PlayButton = Make(m_ScalingAnchor).gameObject.AddComponent<CharacterSelectPlayButton>();
		m_PulsingAnchor = Make(m_PlayButton.transform);
		m_PlayIcon = Sprite(m_PulsingAnchor, "Play_Up");
		m_LockIcon = Sprite(m_PulsingAnchor, "Lock_Up");
		m_LockIcon.gameObject.SetActive(false);
		CharacterSelectHint hint = Wire(Make(m_PlayButton.transform).gameObject.AddComponent<CharacterSelectHint>(), "m_PulsingAnchor", m_PulsingAnchor.gameObject,
			"m_VoiceoverResource", new VoiceoverResources.VoiceoverResource { m_Clip = Clip(VoiceoverResourcesData.CHAR_SELECT_HINT_1) });
		Wire(m_PlayButton, "m_ScalingAnchor", m_PulsingAnchor, "m_PlayButtonIcon", m_PlayIcon, "m_LockButtonIcon", m_LockIcon,
			"m_Hint", hint, "m_LockButtonFiredSFX", Clip("Lock_SFX"), "m_PlaySFX", Clip("Play_SFX"));

		m_IntroAnchor = Make(board);
		m_Name = Text(m_IntroAnchor, -150.0f, 200.0f);
		m_NameShadow = Text(m_Name.transform, 3.0f, -3.0f);
		m_Panel = Sprite(m_IntroAnchor, "Detail_Panel");
		GameObject icon = Make(m_IntroAnchor, -300.0f, 200.0f).gameObject;
		GameObject badge = Make(m_IntroAnchor, -300.0f, 100.0f).gameObject;
		m_Icon = Sprite(icon.transform, "");
		m_Badge = Sprite(badge.transform, "");
		m_Particles = Make(m_ScalingAnchor).gameObject;
		m_Particles.SetActive(false);

		m_Board = Wire(board.gameObject.AddComponent<CharacterSelectDetailBoard>(), "m_ScalingAnchor", m_ScalingAnchor, "m_IntroAnchor", m_IntroAnchor,
			"m_PonyName", m_Name, "m_PonyNameShadow", m_NameShadow, "m_PlayButton", m_PlayButton, "m_Particles", m_Particles,
			"m_ButtonSprites", new[] { Sprite(m_ScalingAnchor, "Button_Back"), m_PlayIcon, m_LockIcon },
			"m_IconWrapper", Wire(icon.AddComponent<PonyIconWrapper>(), "m_Icon", m_Icon, "m_LockOverlay", Sprite(icon.transform, "Icon_Lock").gameObject),
			"m_PonySuperLevelVisual", Wire(badge.AddComponent<PonySuperLevelVisual>(), "m_Badge", m_Badge),
			"m_GiantVisual", Wire(m_GiantRoot.AddComponent<CharacterSelectGiantVisual>(),
				"m_GiantVisual", m_Portrait, "m_Trail", trail, "m_GodRays", m_GodRays, "m_ExitPath", m_ExitPath));

		Engine.Load(board.gameObject, m_GiantRoot);

		m_Board.Initialize(() => Console.WriteLine("play clicked"));
	}

	// One command: select CHARACTER [locked], press, hide or wait SECONDS
	public bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = string.Join(" ", words);

		if(command == "press")
		{
			Engine.Click(m_PlayButton.gameObject);
		}
		else if(command == "hide")
		{
			m_Board.Hide(() => Console.WriteLine("hidden"));
		}
		else if(words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for(; seconds > FRAME_TIME / 2.0f; seconds -= FRAME_TIME)
			{
				Engine.Step(FRAME_TIME);
			}
		}
		else if(words.Length > 1 && command == "select " + words[1] + (words.Length > 2 ? " locked" : "")
			&& Enum.TryParse(words[1], true, out GameEnums.eCharacter character) && Enum.IsDefined(character))
		{
			m_Board.ChangeCharacter(character, words.Length > 2);
		}
		else
		{
			Console.WriteLine("not understood: " + line);
			return false;
		}
		return true;
	}

	public string Describe()
	{
		Transform portrait = m_Portrait.transform;
		return FormattableString.Invariant($@"{m_Name.CurrentText} / {m_NameShadow.CurrentText}, icon {ArtName(m_Icon)}, badge {(m_Badge.gameObject.activeSelf ? ArtName(m_Badge) : "-")}, alpha {m_Panel.Alpha:0.00}, particles {m_Particles.activeSelf}
button {ArtName(m_LockIcon.gameObject.activeSelf ? m_LockIcon : m_PlayIcon)} x{m_PlayButton.transform.localScale.x:0.00} pulse x{m_PulsingAnchor.localScale.x:0.00}, enabled {Get(m_PlayButton, "m_IsEnabled")}, alpha {m_PlayIcon.Alpha:0.00}
portrait {ArtName(m_Portrait)} at {portrait.position} x{portrait.localScale.x:0.00}, alpha {m_Portrait.Alpha:0.00}, god rays alpha {m_GodRays[0].Alpha:0.00} at {m_RayAnchors[0].localEulerAngles.z % 360:0}");
	}

	public static string ArtName(BudgeSprite sprite)
	{
		return (string)Get(sprite, "m_SpriteName");
	}
	#endregion

	#region Helper Functions
	private static Transform Make(Transform parent, float x = 0.0f, float y = 0.0f)
	{
		Transform transform = new GameObject().transform;
		transform.parent = parent;
		transform.localPosition = new Vector3(x, y, 0.0f);
		return transform;
	}

	private static BudgeSprite Sprite(Transform parent, string art)
	{
		return Wire(Make(parent).gameObject.AddComponent<BudgeSprite>(), "m_SpriteName", art);
	}

	private static BoundedText Text(Transform parent, float x, float y)
	{
		GameObject go = Make(parent, x, y).gameObject;
		return Wire(go.AddComponent<BoundedText>(), "m_TextMesh", go.AddComponent<TextMesh>());
	}

	private static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// The inspector's part: field names and values in turn
	private static T Wire<T>(T target, params object[] fields)
	{
		for(int i = 0; i < fields.Length; i += 2)
		{
			Field(target, (string)fields[i]).SetValue(target, fields[i + 1]);
		}
		return target;
	}

	private static object Get(object target, string field)
	{
		return Field(target, field).GetValue(target);
	}

	private static FieldInfo Field(object target, string field)
	{
		for(Type t = target.GetType(); ; t = t.BaseType)
		{
			FieldInfo info = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(info != null)
			{
				return info;
			}
		}
	}
	#endregion
}
