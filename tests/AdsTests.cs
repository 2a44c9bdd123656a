using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdsTests
{
	/// <summary>
	/// Builds the smallest header the stub's LoadImage accepts. The size goes only into the low
	/// byte of each big-endian field, at bytes 16 to 19 and 20 to 23, so a width or height above
	/// 255 wraps. Png(64, 32) reads back as 64 by 32.
	/// </summary>
	internal static byte[] Png(int width, int height)
	{
		byte[] png = new byte[33];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
		png[19] = (byte)width;
		png[23] = (byte)height;
		return png;
	}

	/// <summary>
	/// The component is added inside LoadScene so its Awake and OnEnable run as in a scene load;
	/// the assignment in the lambda hands the component out.
	/// </summary>
	static CALRERAGameCenter StartGameCenter()
	{
		CALRERAGameCenter gc = null;
		Player.LoadScene(() => gc = new GameObject("GameCenter").AddComponent<CALRERAGameCenter>());
		return gc;
	}

	[Fact]
	public void AdsComeFromTheAdServerAreSavedAndReadLocallyNextTime()
	{
		Player.Reset();
		string persistent = Application.persistentDataPath;
		// Removing any saved list makes the first start fetch from the server rather than read a
		// copy.
		File.Delete(Path.Combine(persistent, "adf.txt"));
		string served = Path.Combine(Path.GetTempPath(), "ads-" + Environment.ProcessId);
		Directory.CreateDirectory(served);
		// id, chunks; then a chunk per store: name, count, and per ad: sku, picture, link
		File.WriteAllText(Path.Combine(served, "adf.txt"), "7\n2\nAMAZON\n1\nXX\nother.png\nhttp://other\nMARKET\n2\nCL\nself.png\nhttp://self\nXY\nad0.png\nhttp://example.com/ad0\n");
		File.WriteAllBytes(Path.Combine(served, "ad0.png"), Png(64, 32));
		AdServer server = AdServer.Start(served, 0);
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		// The WWW stub reads http_proxy for each request, so from here on the game's requests go
		// to the local server, whatever host they name.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		try
		{
			CALRERAGameCenter gc = StartGameCenter();
			// RunUntil also gives requests in flight real time each frame. The saved list
			// appearing marks the download as done, with up to 10 seconds of game time allowed.
			Assert.True(Player.RunUntil(() => File.Exists(Path.Combine(persistent, "adf.txt")), 10f));
			Assert.Equal(new[] { "http://example.com/ad0" }, gc.adURLs);
			Assert.Equal(64, gc.adTextures[0].width);
			Assert.True(File.Exists(Path.Combine(persistent, "ad0.png")));
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			server.Stop();
		}

		// the next start reads the saved file first; the unreachable server changes nothing
		Player.Reset();
		// Nothing answers on port 9 here, so any fetch fails and the ads asserted below can only
		// come from the saved files.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
		try
		{
			CALRERAGameCenter gc = StartGameCenter();
			// One frame is enough, so the saved list must be read at start-up and not after the
			// failed fetch.
			Player.Step();
			Assert.Equal(new[] { "http://example.com/ad0" }, gc.adURLs);
			Assert.Equal(32, gc.adTextures[0].height);
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", proxy);
		}
	}

	[Fact]
	public void AdFileOfTooFewLinesIsAParsingError()
	{
		Player.Reset();
		// Five lines: an id, one store, MARKET with a count of one ad, and then only that ad's
		// sku, so the picture and link lines the count promises are missing.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "adf.txt"), "8\n1\nMARKET\n1\nXY\n");
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
		try
		{
			CALRERAGameCenter gc = StartGameCenter();
			Player.Step();
			Assert.Contains("error: Parsing Error!!", Player.Records);
			Assert.Empty(gc.adURLs);
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			// The bad list is deleted so that later tests, which share this process's persistent
			// folder, don't read it.
			File.Delete(Path.Combine(Application.persistentDataPath, "adf.txt"));
		}
	}
}
