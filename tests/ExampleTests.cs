using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start: the program's own scenes driven by typed commands, as a player types them.
public class ExampleTests
{
	// A session in a persistent folder of its own, so that what it saves stays out of the other tests.
	// adFile: the ad file saved there by an earlier run
	static string Session(string scene, string commands, string adFile = null)
	{
		string shared = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
		string own = Path.Combine(shared, "example");
		// Leftovers from an earlier run are removed so that each session starts fresh.
		if (Directory.Exists(own))
		{
			Directory.Delete(own, true);
		}
		if (adFile != null)
		{
			Directory.CreateDirectory(own);
			File.WriteAllText(Path.Combine(own, "adf.txt"), adFile);
		}
		// This is restored in finally even if the run throws, so later tests keep the shared
		// folder.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", own);
		try
		{
			StringWriter output = new StringWriter();
			Example.Run(new string[] { scene }, new StringReader(commands), output, false);
			return output.ToString();
		}
		finally
		{
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", shared);
		}
	}

	[Fact]
	public void GameSpinsOpensTheMenuAndReturnsFromTypedCommands()
	{
		Player.Reset();
		string text = Session("game", "tap SpinButton\nwait 3\ntap MenuButton\nwait 1\ntap ReturnButton\nquit\n");

		Assert.Contains("credits: 5000\n", text.Replace("\r", ""));
		// 4875 is 5000 less the 125 bet.
		Assert.Contains("credits: 4875\n", text.Replace("\r", ""));
		Assert.Contains("reels top:", text);
		Assert.Contains("text: StatsText: Credits bet: 125 ", text);
		// The menu opens before the last return to the base camera.
		Assert.True(text.IndexOf("screen: Menu") < text.LastIndexOf("screen: BaseCamera"));
		// Reset afterwards keeps the session's scene out of the next test.
		Player.Reset();
	}

	// the saved ad file names a picture the folder lacks: the script's exception is logged and the game plays on
	[Fact]
	public void AScriptsExceptionIsLoggedAndPlayGoesOn()
	{
		Player.Reset();
		string text = Session("game", "wait 0.1\ntap SpinButton\nwait 3\nquit\n", "2\n1\nMARKET\n1\nXY\nmissing.png\nhttp://example.com/missing\n");

		Assert.Contains("error: FileNotFoundException: ", text);
		// The error is logged before the spin's credits show, so play went on.
		Assert.True(text.IndexOf("error: FileNotFoundException: ") < text.IndexOf("credits: 4875"));
		Player.Reset();
	}

	[Fact]
	public void PrototypeSpinsOnItsGuiButtonWithTheEditorTools()
	{
		Player.Reset();
		string text = Session("prototype", "gui Spin!\nwait 3\nset testCode testCode.doit true\nwait 0.1\nquit\n");

		Assert.Contains("gizmo: wire cube at 0,0 size 1024x768", text);
		Assert.Contains("reels top:", text);
		Assert.Contains("error: DUMP: material ", text);
		Player.Reset();
	}
}
