using Xunit;

// The engine stand-in keeps one world: tests run one at a time, with their own persistent folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestSettings
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	public static void Init()
	{
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "slot-tests-" + System.Environment.ProcessId);
		System.IO.Directory.CreateDirectory(dir);
		System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		// the game's web requests (its ad server) go to this machine, where nothing answers unless a test serves it
		System.Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
	}
}
