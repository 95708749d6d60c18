// Google Play game services Ids.

public static class EM_GPGSIds{
	/// <summary>
	/// These are const, so their values are copied at compile time into any assembly that uses
	/// them, and changing one means rebuilding those callers.
	/// </summary>
	public const string leaderboard_the_voice = "LEADERBOARD_THE_VOICE_ID";
	public const string leaderboard_group = "LEADERBOARD_GROUP_ID";
	public const string leaderboard_song_guess = "LEADERBOARD_SONG_GUESS_ID";
	public const string leaderboard_intro = "LEADERBOARD_INTRO_ID";
	public const string leaderboard_music_cocktail = "LEADERBOARD_MUSIC_COCKTAIL_ID";
	public const string leaderboard_game_show = "LEADERBOARD_GAME_SHOW_ID";
	public const string leaderboard_sunbae = "LEADERBOARD_SUNBAE_ID";
	public const string leaderboard_reverse = "LEADERBOARD_REVERSE_ID";

}
