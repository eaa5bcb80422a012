using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start for each test: a new save file, fresh game values and every scene builder, as the
/// host starts. Run types commands into the host and returns what it printed.
/// </summary>
public abstract class Play : IDisposable
{
	/// <summary>The save data's secret, hashed as the scripts hash it.</summary>
	protected static readonly byte[] secret = MD5.HashData(Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER"));
	protected static void Secure(string key, string value) { SecurityPlayerPrefs.SetString(key, value, secret); }
	protected static string Secure(string key) { return SecurityPlayerPrefs.GetString(key, secret); }
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Engine.Out = output;
		Host.Reset(prefsFile, 7);
	}

	/// <summary>Starts over from the same save file, as a second start of the game does.</summary>
	protected void Restart()
	{
		Host.Reset(prefsFile, 7);
	}

	/// <summary>Runs each line as a typed command and returns what was printed meanwhile.</summary>
	protected string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (var c in commands) Host.Execute(c);
		return output.ToString();
	}

	/// <summary>Loads a scene the way the host starts the first one.</summary>
	protected string Load(string scene)
	{
		output.GetStringBuilder().Clear();
		Engine.LoadLevel(scene);
		Engine.Step();
		return output.ToString();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	public void Dispose()
	{
		Assert.Equal(0, Engine.ErrorCount);
		Engine.Out = Console.Out;
		File.Delete(prefsFile);
	}
}
