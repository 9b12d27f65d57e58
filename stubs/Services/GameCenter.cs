// Stand-in for the Game Center wrapper (GameCenterManager). No server is reached: Init signs the
// device's player in; reported scores are kept in memory and come back as the leaderboard's top
// scores; submitted achievements are recorded.
using System;
using System.Collections.Generic;
using System.Linq;

public enum GK_TimeSpan { TODAY, WEEK, ALL_TIME }
public enum GK_CollectionType { GLOBAL, FRIENDS }

public class ISN_Result
{
    public readonly bool IsSucceeded;
    public ISN_Result(bool succeeded) { IsSucceeded = succeeded; }
}

public class GK_LeaderboardResult : ISN_Result { public GK_LeaderboardResult(bool succeeded) : base(succeeded) { } }

public class GK_Player { public string Alias; }

public class GK_Score
{
    public GK_Player Player;
    public long LongScore;
}

/// <summary>A board's scores, best first.</summary>
public class GK_Leaderboard
{
    internal readonly List<GK_Score> scores = new List<GK_Score>();

    public GK_Score GetScore(int rank, GK_TimeSpan span, GK_CollectionType collection)
    {
        return rank >= 1 && rank <= scores.Count ? scores[rank - 1] : null;
    }
}

public static class GameCenterManager
{
    public static event Action<ISN_Result> OnAuthFinished;
    public static event Action<GK_LeaderboardResult> OnScoresListLoaded;
    public static bool IsInitialized { get; private set; }
    public static bool IsPlayerAuthenticated { get; private set; }
    /// <summary>The player signed in on the device.</summary>
    public static string playerAlias = "Player";
    public static string shownLeaderboard;
    public static readonly Dictionary<string, float> achievements = new Dictionary<string, float>();
    static readonly Dictionary<string, Dictionary<string, long>> reported = new Dictionary<string, Dictionary<string, long>>();
    static readonly Dictionary<string, GK_Leaderboard> loaded = new Dictionary<string, GK_Leaderboard>();

    /// <summary>
    /// Signs in at once and always succeeds; Game Center reports sign-in later, and it can fail.
    /// </summary>
    public static void Init()
    {
        IsInitialized = true;
        IsPlayerAuthenticated = true;
        OnAuthFinished?.Invoke(new ISN_Result(true));
    }

    /// <summary>Keeps the player's best score on the board.</summary>
    public static void ReportScore(long score, string leaderboardId)
    {
        if (!reported.TryGetValue(leaderboardId, out Dictionary<string, long> board)) reported[leaderboardId] = board = new Dictionary<string, long>();
        if (!board.TryGetValue(playerAlias, out long best) || score > best) board[playerAlias] = score;
    }

    /// <summary>
    /// The time span and collection are ignored here, so every reported score counts, and the
    /// result event fires before the call returns.
    /// </summary>
    public static void LoadScore(string leaderboardId, int startRank, int length, GK_TimeSpan span, GK_CollectionType collection)
    {
        if (reported.TryGetValue(leaderboardId, out Dictionary<string, long> board) && board.Count > 0)
        {
            GK_Leaderboard result = new GK_Leaderboard();
            result.scores.AddRange(board.OrderByDescending(e => e.Value).Skip(startRank - 1).Take(length)
                .Select(e => new GK_Score { Player = new GK_Player { Alias = e.Key }, LongScore = e.Value }));
            loaded[leaderboardId] = result;
        }
        OnScoresListLoaded?.Invoke(new GK_LeaderboardResult(true));
    }

    /// <summary>A board that holds no score yet is not there to get.</summary>
    public static GK_Leaderboard GetLeaderboard(string leaderboardId)
    {
        return loaded.TryGetValue(leaderboardId, out GK_Leaderboard board) ? board : null;
    }

    public static void ShowLeaderboard(string leaderboardId) { shownLeaderboard = leaderboardId; }
    public static void SubmitAchievement(float percent, string achievementId, bool notifyComplete) { achievements[achievementId] = percent; }

    internal static void Reset()
    {
        OnAuthFinished = null;
        OnScoresListLoaded = null;
        IsInitialized = IsPlayerAuthenticated = false;
        playerAlias = "Player";
        shownLeaderboard = null;
        achievements.Clear(); reported.Clear(); loaded.Clear();
    }
}
