// Stand-in for the Amazon GameCircle plug-in (global namespace): sign-in and leaderboards that are never ready.
using System;
#pragma warning disable CS0414 // events raised only where the stand-in answers

public enum GameCirclePopupLocation { TOP }

public class AGSClient
{
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync) { ServiceNotReadyEvent?.Invoke("not available"); }
	public static bool IsServiceReady() { return false; }
	public static void SetPopUpEnabled(bool enabled) { }
	public static void SetPopUpLocation(GameCirclePopupLocation location) { }

	// Player.Reset: the destroyed scene's handlers go.
	internal static void Reset()
	{
		ServiceReadyEvent = null;
		ServiceNotReadyEvent = null;
		AGSLeaderboardsClient.Reset();
	}
}

public class AGSLeaderboardsClient
{
	public static event Action<string> SubmitScoreSucceededEvent;
	public static event Action<string, string> SubmitScoreFailedEvent;

	/// <summary>
	/// Every score submission fails at once, inside the call, so SubmitScoreSucceededEvent is never
	/// raised.
	/// </summary>
	public static void SubmitScore(string leaderboardId, long score, int userData) { SubmitScoreFailedEvent?.Invoke(leaderboardId, "not available"); }
	public static void ShowLeaderboardsOverlay() { }

	internal static void Reset()
	{
		SubmitScoreSucceededEvent = null;
		SubmitScoreFailedEvent = null;
	}
}
