// This Class handles the enums shared across the game
public static class GameEnums
{
	public enum eCharacter
	{
		NONE,
		APPLE_JACK,
		FLUTTERSHY,
		PINKIE_PIE,
		RAINBOW_DASH,
		RARITY,
		TWILIGHT_SPARKLE
	}
}
