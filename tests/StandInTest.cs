using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty engine with its own PlayerPrefs folder and home folder.
public abstract class StandInTest : IDisposable
{
	protected readonly string Home;

	protected StandInTest()
	{
		Home = Path.Combine(Path.GetTempPath(), "standin-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(Home, "Documents"));
		Environment.SetEnvironmentVariable("HOME", Home);
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Path.Combine(Home, "prefs"));
		EngineHost.Reset();
		ParentalLock.visible = false;
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(Home, true); } catch (IOException) { }
	}
}
