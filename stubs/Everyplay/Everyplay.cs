// Stand-in for the Everyplay SDK (gameplay video recording and sharing), written from the game's calls,
// not Everyplay's code: recording without video. It keeps the recording flag, raises RecordingStarted/
// RecordingStopped when recording starts/stops, and says in one Debug line what playing or sharing
// would do. There is never a thumbnail to load.
using UnityEngine;

public class Everyplay
{
	public delegate void RecordingStartedDelegate();
	public delegate void RecordingStoppedDelegate();
	public delegate void ThumbnailLoadReadyDelegate(Texture2D texture);
	public delegate void ThumbnailLoadFailedDelegate(string error);

	static EveryplayLegacy shared = new EveryplayLegacy();
	internal static bool recording, recorded;

	public static EveryplayLegacy SharedInstance { get { return shared; } }

	public static void StartRecording() { shared.StartRecording(); }

	public static void StopRecording()
	{
		if (!recording) return;
		recording = false;
		recorded = true;
		shared.Stopped();
	}

	public static bool IsRecording() { return recording; }

	public static void PlayLastRecording()
	{
		Debug.Log(recorded ? "Everyplay: would play the last recording (no video here)" : "Everyplay: no recording to play");
	}

	public static void LoadThumbnailFromFilePath(string filePath, ThumbnailLoadReadyDelegate readyDelegate, ThumbnailLoadFailedDelegate failedDelegate)
	{
		if (failedDelegate != null) failedDelegate("no thumbnail: recording without video (" + filePath + ")");
	}

	/// <summary>Host side: no recording and no event handlers (a fresh start, e.g. between tests).</summary>
	public static void Reset()
	{
		shared = new EveryplayLegacy();
		recording = recorded = false;
	}
}

public class EveryplayLegacy
{
	public event Everyplay.RecordingStartedDelegate RecordingStarted;
	public event Everyplay.RecordingStoppedDelegate RecordingStopped;

	public void StartRecording()
	{
		if (Everyplay.recording) return;
		Everyplay.recording = true;
		if (RecordingStarted != null) RecordingStarted();
	}

	internal void Stopped() { if (RecordingStopped != null) RecordingStopped(); }

	public void ShowSharingModal()
	{
		Debug.Log(Everyplay.recorded ? "Everyplay: would show the sharing window for the last recording" : "Everyplay: would show the sharing window (nothing recorded)");
	}
}
