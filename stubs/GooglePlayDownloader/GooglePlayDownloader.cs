// Stand-in for the Google Play OBB downloader plugin (GooglePlayDownloader), written from the game's
// calls, not Google's code: the expansion-file folder is a setting of this machine (the environment
// variable OBB_EXPANSION_PATH, else the folder "obb" under the current directory); the main/patch
// files are the main.*.obb/patch.*.obb files found there. Nothing is ever downloaded.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath()
	{
		string path = Environment.GetEnvironmentVariable("OBB_EXPANSION_PATH");
		return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "obb") : path;
	}

	public static string GetMainOBBPath(string expansionFilePath) { return Find(expansionFilePath, "main.*.obb"); }

	public static string GetPatchOBBPath(string expansionFilePath) { return Find(expansionFilePath, "patch.*.obb"); }

	public static void FetchOBB()
	{
		Debug.Log("GooglePlayDownloader: no download here; put the .obb files in " + GetExpansionFilePath());
	}

	static string Find(string folder, string pattern)
	{
		if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return null;
		return Directory.GetFiles(folder, pattern).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
	}
}
