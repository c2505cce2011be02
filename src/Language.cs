// Texts shown on screen.
public class Language {
	// Indexed by Persistent.difficulty - 1, which is also the leaderboard's number.
	public static string[] difficultyTexts = { "EASY", "MEDIUM", "HARD", "VETERAN" };
}
