// The host's part: starts the game on the scene it builds, runs the player loop and takes typed lines as a player's actions.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Area730.Notifications;
using Assets.SimpleAndroidNotifications;
using GoogleMobileAds.Api;
using StartApp;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>The length of one frame of the player loop, in seconds.</summary>
	public const float Frame = 0.05f;

	public static void Main()
	{
		Start();
		Console.Write(Show());
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
			Console.Write(Do(line));
		// The end of the input closes the game.
		if (!Engine.quitRequested) Application.Quit();
	}

	/// <summary>Points unset settings at the example's own folders, loads the scene and runs its first frame.</summary>
	public static void Start()
	{
		Default("PERSISTENT_DATA_PATH", "save");
		Default("OFFERWALL_DATA_DIR", "offerwall-data");
		Default("GALLERY_DIR", "gallery");
		Engine.sceneBuilder = Scene.Build;
		Engine.LoadScene("main");
		Engine.RunFrame(Frame);
	}

	static void Default(string variable, string folder)
	{
		if (Environment.GetEnvironmentVariable(variable) == null)
			Environment.SetEnvironmentVariable(variable, Path.Combine(AppContext.BaseDirectory, folder));
	}

	/// <summary>Carries out one typed line and returns what it prints.</summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string command = words[0], rest = words.Length > 1 ? words[1].Trim() : null;
		string output = "";
		if (command == "" || command.StartsWith("#")) return "";
		if (command == "show") return Show();
		if (command == "wait") { Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return ""; }
		if (command == "offline" || command == "online")
			Application.internetReachability = command == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		else if (command == "key") Engine.heldKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest));
		else if (command == "type") Type(rest);
		else if (command == "report") output = Report(int.Parse(rest));
		else if (command == "quit") Application.Quit();
		else if (command.Contains(".")) output = Press(command, rest);
		else output = "unknown command: " + command + "\n";
		Engine.RunFrame(Frame);
		Engine.heldKeys.Clear();
		return output;
	}

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += Frame) Engine.RunFrame(Frame);
	}

	/// <summary>A button press: calls Component.Method by name on the first active object that has it, as a button does.</summary>
	static string Press(string target, string argument)
	{
		string[] parts = target.Split('.');
		Type type = typeof(Main).Assembly.GetType(parts[0]);
		GameObject holder = type == null ? null : Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.GetComponent(type) != null);
		if (holder == null) return "no active " + parts[0] + "\n";
		int count = argument == null ? 0 : 1;
		MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == count);
		if (method == null) return "no button " + target + "\n";
		object[] args = new object[count];
		if (count == 1)
		{
			Type parameter = method.GetParameters()[0].ParameterType;
			args[0] = parameter == typeof(GameObject) ? Engine.objects.FirstOrDefault(g => g.name == argument)
				: Convert.ChangeType(argument, parameter, CultureInfo.InvariantCulture);
		}
		try { method.Invoke(holder.GetComponent(type), args); }
		catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		return "";
	}

	/// <summary>Typing into an input field: "type FieldName text".</summary>
	static void Type(string rest)
	{
		string[] words = rest.Split(new[] { ' ' }, 2);
		GameObject field = Engine.objects.FirstOrDefault(g => g.name == words[0] && g.GetComponent<InputField>() != null);
		field.GetComponent<InputField>().text = words.Length > 1 ? words[1] : "";
	}

	/// <summary>The missing-credit button of a credit-history row: the list's cell opens the report form for its offer.</summary>
	static string Report(int row)
	{
		UserInfoScreen screen = UserInfoScreen.Instance;
		if (screen == null || !screen.gameObject.activeInHierarchy || screen.getUserInfo() == null) return "no credit history shown\n";
		UserInfoResponse.Response history = screen.getUserInfo().response;
		MissingCoinzScreen.offerId = history.results[row].offer_id;
		MissingCoinzScreen.descriptionUserInfo = history.results[row].offer_name;
		MissingCoinzScreen.currency = history.currency_name;
		ScreenController.Instance.ShowScreenOver("MissingCoinzScreen", null);
		return "";
	}

	/// <summary>What the player sees: the active objects with their texts, then what went out of the game.</summary>
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		foreach (GameObject g in Engine.objects)
			if (g.transform.parent == null) Print(g.transform, "", screen);
		screen.Append("analytics: " + string.Join(", ", AppMetrica.Instance.events) + "\n");
		screen.Append("opened: " + string.Join(", ", Engine.openedUrls) + "\n");
		screen.Append("notifications: " + string.Join("; ", AndroidNotifications.scheduled.Select(n => n.title + " | " + n.body + " | in " + n.delay.ToString(@"hh\:mm\:ss")))
			+ (NotificationManager.scheduled.Count > 0 ? "; " : "") + string.Join("; ", NotificationManager.scheduled) + "\n");
		screen.Append("banner: " + (BannerView.shown != null ? "AdMob" : StartAppWrapper.bannerShown ? "StartApp" : "none")
			+ ", interstitials shown: " + InterstitialAd.shows + "\n");
		return screen.ToString();
	}

	static void Print(Transform t, string indent, StringBuilder screen)
	{
		if (!t.gameObject.activeSelf) return;
		Text text = t.GetComponent<Text>();
		Image image = t.GetComponent<Image>();
		SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
		LoopVerticalScrollRect list = t.GetComponent<LoopVerticalScrollRect>();
		Sprite shown = sprite != null ? sprite.sprite : image != null ? image.sprite : null;
		Color? color = text != null ? text.color : image != null ? image.color : sprite != null ? sprite.color : (Color?)null;
		screen.Append(indent + t.gameObject.name + (text != null && text.text != "" ? " \"" + text.text + "\"" : "")
			+ (list != null ? " (" + list.totalCount + " rows)" : "")
			+ (shown != null ? " [" + shown.name + "]" : "")
			+ (color.HasValue && !color.Value.Equals(Color.white) ? " (dimmed)" : "") + "\n");
		for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ", screen);
	}
}
