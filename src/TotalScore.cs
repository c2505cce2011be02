// A finished round, handed from the Game scene to the Score scene through Persistent.totalScore.
[System.Serializable]
public class TotalScore {
	public bool hasWon;
	public int roundScore;
	public int totalScore;
	public int timeLeft;
	public int civiliansLeft;
	public int maxKillchain;
	public int chickens;
}
