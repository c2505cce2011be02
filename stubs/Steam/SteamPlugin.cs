// A stand-in for the Steam plugin. Leaderboards live in boards.txt in
// Application.persistentDataPath, a line "board<TAB>name<TAB>score" for each player on a board,
// the best score kept; a request reads the file at once, and a line it cannot read is
// LBS_ERROR. The player is the user of this machine. Achievements are printed, once each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum eAchievement { Aerial_Bombarment, ACH_RPG }

public class LeaderboardEntry {
	private int position, score;
	private string name;

	public LeaderboardEntry(int position, string name, int score) {
		this.position = position;
		this.name = name;
		this.score = score;
	}

	public int GetPosition() { return position; }
	public string GetName() { return name; }
	public int GetScore() { return score; }
}

public class Leaderboard {
	public int state = SteamPlugin.LBS_INIT;
	public int entryCount;
	// The top five.
	public LeaderboardEntry[] entries = new LeaderboardEntry[0];
}

public static class SteamPlugin {
	public const int LBS_INIT = 0, LBS_LOADING_BOARD = 1, LBS_LOADING_ENTRIES = 2, LBS_DONE = 3, LBS_ERROR = 4;
	// An upload's state is SUS_DONE plus the score's rank once it is in, 0 before.
	public const int SUS_DONE = 1;

	private static string folder;
	private static Dictionary<int, Leaderboard> boards;
	private static Dictionary<int, int> uploads;
	private static HashSet<eAchievement> unlocked;

	private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "boards.txt"); } }

	// Each data folder is a user of its own.
	private static void Sync() {
		if (folder == Application.persistentDataPath) return;
		folder = Application.persistentDataPath;
		boards = new Dictionary<int, Leaderboard>();
		uploads = new Dictionary<int, int>();
		unlocked = new HashSet<eAchievement>();
	}

	// The rows of every board, or null where a line cannot be read.
	private static List<string[]> Read() {
		List<string[]> rows = new List<string[]>();
		if (!File.Exists(FilePath)) return rows;
		foreach (string line in File.ReadAllLines(FilePath)) {
			string[] row = line.Split('\t');
			int number;
			if (row.Length != 3 || !int.TryParse(row[0], out number) || !int.TryParse(row[2], out number)) return null;
			rows.Add(row);
		}
		return rows;
	}

	// The board's rows, best first.
	private static List<string[]> Ranked(List<string[]> rows, int board) {
		return rows.Where(r => r[0] == board.ToString()).OrderByDescending(r => int.Parse(r[2])).ToList();
	}

	public static void RequestLeaderboard(int board, bool refresh) {
		Sync();
		Leaderboard leaderboard = boards[board] = new Leaderboard();
		List<string[]> rows = Read();
		if (rows == null) {
			leaderboard.state = LBS_ERROR;
			return;
		}
		leaderboard.entries = Ranked(rows, board).Take(5).Select((r, i) => new LeaderboardEntry(i + 1, r[1], int.Parse(r[2]))).ToArray();
		leaderboard.entryCount = leaderboard.entries.Length;
		leaderboard.state = LBS_DONE;
	}

	public static Leaderboard GetLeaderboard(int board) {
		Sync();
		Leaderboard leaderboard;
		return boards.TryGetValue(board, out leaderboard) ? leaderboard : null;
	}

	public static void UploadScore(int score, int board) {
		Sync();
		List<string[]> rows = Read();
		if (rows == null) return;
		string[] mine = rows.Find(r => r[0] == board.ToString() && r[1] == Environment.UserName);
		if (mine == null) rows.Add(new[] { board.ToString(), Environment.UserName, score.ToString() });
		else if (score > int.Parse(mine[2])) mine[2] = score.ToString();
		Directory.CreateDirectory(folder);
		File.WriteAllLines(FilePath, rows.Select(r => string.Join("\t", r)));
		uploads[board] = SUS_DONE + 1 + Ranked(rows, board).FindIndex(r => r[1] == Environment.UserName);
	}

	public static int GetScoreUploadState(int board) {
		Sync();
		int state;
		return uploads.TryGetValue(board, out state) ? state : 0;
	}

	public static void UnlockAchievement(eAchievement achievement) {
		Sync();
		if (unlocked.Add(achievement)) Debug.Log("achievement " + achievement);
	}
}
