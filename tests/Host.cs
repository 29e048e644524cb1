// Boots the example's game host for a test, with PlayerPrefs in a fresh temporary folder.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestHost
{
	public static string Folder;

	public static void Boot()
	{
		// A fresh folder per boot keeps one test's PlayerPrefs out of the next.
		Folder = Path.Combine(Path.GetTempPath(), "airplane-tests", Guid.NewGuid().ToString("N"));
		Game.Boot(Folder);
	}

	// A restart of the example on the same saved progress.
	public static void Restart()
	{
		Game.Boot(Folder);
	}
}
