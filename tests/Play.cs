/*
 * Sets up each test as a fresh process: new temporary folders, a written save, folder paths in
 * environment variables and every static field of the game assembly reset before the host
 * restarts. The remaining helpers look up scene objects by name and run player commands.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene afresh, as a new process would, and plays it as the player types.</summary>
public static class Play
{
	/// <summary>
	/// Folders of the current start, read by the tests to plant or delete data files.
	/// </summary>
	public static string SaveDir, DataDir, GalleryDir;

	/// <summary>A new start: fresh folders (the example's offer data copied), the given save, fresh static state.</summary>
	public static void Start(DataToSave save = null, bool keepFolders = false)
	{
		if (!keepFolders)
		{
			string root = Directory.CreateTempSubdirectory("donkey").FullName;
			SaveDir = Directory.CreateDirectory(Path.Combine(root, "save")).FullName;
			DataDir = Directory.CreateDirectory(Path.Combine(root, "data")).FullName;
			GalleryDir = Directory.CreateDirectory(Path.Combine(root, "gallery")).FullName;
			// Copies the example offer responses in, so tests can edit or delete them without
			// affecting later runs.
			foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "offerwall-data")))
				File.Copy(f, Path.Combine(DataDir, Path.GetFileName(f)));
		}
		if (save != null) File.WriteAllText(Path.Combine(SaveDir, "save.json"), JsonConvert.SerializeObject(save));
		// The game finds its folders through these variables, so they must be set before the host
		// starts.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
		Environment.SetEnvironmentVariable("OFFERWALL_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GALLERY_DIR", GalleryDir);
		foreach (Type t in typeof(Main).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Constants cannot be written, and open generic types have no static fields to
				// set.
				if (f.IsLiteral || t.ContainsGenericParameters) continue;
				// Writable statics become null or their default, and read-only collections are
				// emptied through a parameterless Clear.
				if (!f.IsInitOnly) f.SetValue(null, null);
				else if (f.FieldType.GetMethod("Clear", Type.EmptyTypes) != null) f.FieldType.GetMethod("Clear", Type.EmptyTypes).Invoke(f.GetValue(null), null);
			}
		Time.timeScale = 1;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Start();
	}

	/// <summary>A saved game past the guided tour.</summary>
	public static DataToSave Played(int clicks = 1000000)
	{
		return new DataToSave { firstStart = false, clicksNeed = clicks };
	}

	public static void Do(params string[] lines)
	{
		// The host returns an empty string on success, so any other reply fails the test with that
		// text.
		foreach (string line in lines) Assert.Equal("", Host.Do(line));
	}

	public static GameObject Obj(string name)
	{
		// Throws if no object has the name, so misspelled names fail instead of reading nothing.
		return Engine.objects.First(g => g.name == name);
	}

	public static bool Shown(string name)
	{
		return Obj(name).activeInHierarchy;
	}

	public static string Text(string name)
	{
		return Obj(name).GetComponent<Text>().text;
	}

	public static string Toast()
	{
		return Shown("Toast") ? Text("Toast") : null;
	}

	public static T Game<T>() where T : Component
	{
		return Obj("Game").GetComponent<T>();
	}

	public static DataToSave Save { get { return Game<Main>().save; } }

	public static string[] Sent()
	{
		string log = Path.Combine(DataDir, "sent.log");
		// No log yet means nothing was sent, which gives an empty array.
		return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
	}
}
