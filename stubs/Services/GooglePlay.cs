// Stand-in for the Google Play Games sign-in and leaderboard wrapper (GooglePlayConnection,
// GooglePlayManager). No server is reached: Connect signs the device's player in; submitted scores
// are kept in memory and come back as the leaderboard's top scores; unlocked achievements are
// recorded.
using System;
using System.Collections.Generic;
using System.Linq;

public class SA_Singleton<T> where T : class, new()
{
    static T instance;
    public static T Instance { get { return instance ?? (instance = new T()); } }
    public static bool IsDestroyed { get { return false; } }
    internal static void Reset() { instance = null; }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GPBoardTimeSpan { ALL_TIME, TODAY, WEEK }
public enum GPCollectionType { GLOBAL, FRIENDS }

public class GooglePlayResult
{
    public readonly bool IsSucceeded;
    public GooglePlayResult(bool succeeded) { IsSucceeded = succeeded; }
}

public class GP_AchievementResult : GooglePlayResult { public GP_AchievementResult(bool succeeded) : base(succeeded) { } }
public class GP_LeaderboardResult : GooglePlayResult { public GP_LeaderboardResult(bool succeeded) : base(succeeded) { } }

public class GooglePlayConnectionResult
{
    public int code;
    public bool IsSuccess { get { return code == 0; } }
}

public class GPPlayer { public string name; }

public class GPScore
{
    public GPPlayer Player;
    public long LongScore;
}

/// <summary>A board's scores, best first.</summary>
public class GPLeaderBoard
{
    internal readonly List<GPScore> scores = new List<GPScore>();

    public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
    {
        return rank >= 1 && rank <= scores.Count ? scores[rank - 1] : null;
    }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static event Action ActionPlayerConnected, ActionPlayerDisconnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static GPConnectionState State { get; private set; }
    /// <summary>The account signed in on the device.</summary>
    public static string playerName = "Player";

    /// <summary>
    /// Connects at once and always succeeds, with result code 0; the real sign-in is reported later
    /// and can fail.
    /// </summary>
    public void Connect()
    {
        if (State == GPConnectionState.STATE_CONNECTED) return;
        State = GPConnectionState.STATE_CONNECTED;
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
        ActionPlayerConnected?.Invoke();
    }

    internal static void ResetState()
    {
        ActionPlayerConnected = ActionPlayerDisconnected = null;
        ActionConnectionResultReceived = null;
        State = GPConnectionState.STATE_UNCONFIGURED;
        playerName = "Player";
        Reset();
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static event Action<GP_AchievementResult> ActionAchievementUpdated;
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
    public static event Action<GooglePlayResult> ActionScoresListLoaded, ActionLeaderboardsLoaded;
    public static bool IsLeaderboardsDataLoaded { get; private set; }

    readonly Dictionary<string, Dictionary<string, long>> submitted = new Dictionary<string, Dictionary<string, long>>();
    readonly Dictionary<string, GPLeaderBoard> loaded = new Dictionary<string, GPLeaderBoard>();
    public readonly List<string> unlockedAchievements = new List<string>();
    public string shownLeaderboard;

    /// <summary>Keeps the player's best score on the board.</summary>
    public void SubmitScoreById(string leaderboardId, long score)
    {
        if (!submitted.TryGetValue(leaderboardId, out Dictionary<string, long> board)) submitted[leaderboardId] = board = new Dictionary<string, long>();
        string player = GooglePlayConnection.playerName;
        if (!board.TryGetValue(player, out long best) || score > best) board[player] = score;
        ActionScoreSubmited?.Invoke(new GP_LeaderboardResult(true));
    }

    /// <summary>
    /// The time span and collection are ignored here, so every submitted score counts.
    /// </summary>
    public void LoadTopScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
    {
        Load(leaderboardId, maxResults);
        ActionScoresListLoaded?.Invoke(new GooglePlayResult(true));
    }

    /// <summary>
    /// Only boards that already hold a submitted score get loaded here; the service loads every
    /// board of the game.
    /// </summary>
    public void LoadLeaderBoards()
    {
        foreach (string id in submitted.Keys) Load(id, int.MaxValue);
        IsLeaderboardsDataLoaded = true;
        ActionLeaderboardsLoaded?.Invoke(new GooglePlayResult(true));
    }

    /// <summary>A board that holds no score yet is not there to get.</summary>
    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        return loaded.TryGetValue(leaderboardId, out GPLeaderBoard board) ? board : null;
    }

    public void ShowLeaderBoard(string leaderboardName) { shownLeaderboard = leaderboardName; }

    public void UnlockAchievementById(string achievementId)
    {
        if (!unlockedAchievements.Contains(achievementId)) unlockedAchievements.Add(achievementId);
        ActionAchievementUpdated?.Invoke(new GP_AchievementResult(true));
    }

    void Load(string leaderboardId, int maxResults)
    {
        if (!submitted.TryGetValue(leaderboardId, out Dictionary<string, long> board) || board.Count == 0) return;
        GPLeaderBoard result = new GPLeaderBoard();
        result.scores.AddRange(board.OrderByDescending(e => e.Value).Take(maxResults)
            .Select(e => new GPScore { Player = new GPPlayer { name = e.Key }, LongScore = e.Value }));
        loaded[leaderboardId] = result;
    }

    internal static void ResetState()
    {
        ActionAchievementUpdated = null;
        ActionScoreSubmited = null;
        ActionScoresListLoaded = ActionLeaderboardsLoaded = null;
        IsLeaderboardsDataLoaded = false;
        Reset();
    }
}
