// Unity's part: builds the race screen as its scene would, then sends it the lines of standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class RaceScreen {
	/// <summary>
	/// Public instance fields declared on GameUIController itself; Build wires those holding a
	/// GameObject or Component.
	/// </summary>
	static readonly FieldInfo[] Fields = typeof(GameUIController).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
	/// <summary>
	/// FlattenHierarchy finds public statics of a base class, so DailyChallengeConfig.Instance
	/// resolves to NonMonoSingleton's property.
	/// </summary>
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
	static readonly string[] Hidden = { "MenuFader", "GameMenu", "DiePanel", "ScreenShotButton", "ScreenshotPanel", "WinScreen",
		"DailyWinScreen", "MultiplayerWinScreen", "BreakGyro", "HelmetButton", "EffortsIndicator", "InGameEffortsIndicator" };

	static void Main(string[] args) {
		GameUIController ui = Build(args);
		string line;
		while((line = Console.ReadLine()) != null) {
			try {
				Run(line.Trim());
			} catch(Exception e) {
				// Reflection wraps a thrown exception, so its inner message is shown; the active
				// list prints even after a failure.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			PrintActive(ui);
		}
	}

	// A clean world, a camera and GameUIController with its inspector fields wired; then the
	// Type.Member=value arguments, Awake and Start.
	public static GameUIController Build(params string[] args) {
		// Clearing first keeps objects of an earlier Build from being found.
		World.Clear();
		Application.LoadLevel(Scene.Race.ToString());
		new GameObject("Main Camera").AddComponent<Camera>();
		GameUIController ui = new GameObject("GameUIController").AddComponent<GameUIController>();
		foreach(FieldInfo f in Fields) {
			// Each such field gets a child object named after it, with an Animation of that clip
			// name, and is set to the object or to a new component of the field's type.
			if(f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component))) {
				GameObject obj = new GameObject(f.Name);
				obj.transform.SetParent(ui.gameObject.transform);
				obj.AddComponent<Animation>().clip = f.Name;
				obj.SetActive(!Hidden.Contains(f.Name));
				f.SetValue(ui, f.FieldType == typeof(GameObject) ? obj : obj.AddComponent(f.FieldType));
			}
		}
		// InfoLabel, HelmentCountDsiplay, NewWinScreen and FillUpWinScreen each write into a Text
		// on their own object.
		ui.InfoLabel.gameObject.AddComponent<Text>();
		ui.HelmetButton.gameObject.AddComponent<HelmentCountDsiplay>().gameObject.AddComponent<Text>();
		ui.ScreenshotImage.gameObject.AddComponent<UIHightDependence>().InitialRect = new Rect(0, 0, 400, 400);
		ui.ScreenshotPanel.AddComponent<Animator>();
		NewWinScreen winScreen = ui.WinScreen.AddComponent<NewWinScreen>();
		winScreen.Advertising = new GameObject("Advertising");
		winScreen.AdvertisingLabel = new GameObject("AdvertisingLabel");
		ui.WinScreen.AddComponent<Text>();
		ui.DailyWinScreen.AddComponent<DailyWinScreen>();
		ui.MultiplayerWinScreen.AddComponent<MultiplayerWinScreen>().gameObject.AddComponent<Text>();
		ui.UI.AddRange(new[] { ui.Go, ui.BreakButton, ui.LeftTilt, ui.RightTilt, ui.TiltAngleIndicator, ui.PauseButton.gameObject, ui.ScreenShotButton });
		// Arguments run before Awake and Start, so the flags and player data they set are already
		// in place.
		foreach(string arg in args) {
			Run(arg);
		}
		ui.gameObject.SendMessage("Awake");
		ui.gameObject.SendMessage("Start");
		PrintActive(ui);
		return ui;
	}

	// One line: Type.Method [arg], Type.Member=value, Type.Member or wait SECONDS.
	public static void Run(string line) {
		// Splits only at the first space or '=': "PlayerData.Coins=120" gives the path and "120".
		string[] words = line.Split(new[] { ' ', '=' }, 2);
		if(words[0] == "wait") {
			World.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		string[] path = words[0].Split('.');
		// An unknown type name throws, which Main prints as an error.
		Type type = typeof(GameUIController).Assembly.GetTypes().First(t => t.Name == path[0]);
		// A component type uses the scene's one or a new object; any other type reads its static
		// Instance.
		object obj = typeof(Component).IsAssignableFrom(type) ? Object.FindObjectOfType(type) ?? new GameObject(type.Name).AddComponent(type) : Value(null, type, "Instance");
		// "GamePlayController.Stats.EarnedCash" steps to Stats here, and EarnedCash is then the
		// member.
		for(int i = 1; i < path.Length - 1; i++) {
			obj = Value(obj, type, path[i]);
			type = obj.GetType();
		}
		MemberInfo member = type.GetMember(path.Last(), Members)[0];
		// Methods go through SendMessage, so the target must be a Component, and each component on
		// its object with that method gets the call.
		if(member is MethodInfo) {
			((Component)obj).gameObject.SendMessage(member.Name, words.Skip(1).Select(Parse).ToArray());
		} else if(line.Contains("=")) {
			Type valueType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
			// Enums parse by name, as "PlayerData.ControlType=gyro"; other values convert with the
			// invariant culture.
			object value = valueType.IsEnum ? Enum.Parse(valueType, words[1]) : Convert.ChangeType(words[1], valueType, CultureInfo.InvariantCulture);
			if(member is FieldInfo) {
				((FieldInfo)member).SetValue(obj, value);
			} else {
				((PropertyInfo)member).SetValue(obj, value);
			}
		} else {
			Console.WriteLine(words[0] + " = " + Value(obj, type, path.Last()));
		}
	}

	static object Value(object obj, Type type, string name) {
		MemberInfo member = type.GetMember(name, Members).FirstOrDefault();
		return member is FieldInfo ? ((FieldInfo)member).GetValue(obj) : member is PropertyInfo ? ((PropertyInfo)member).GetValue(obj) : null;
	}

	static object Parse(string text) {
		int number;
		bool flag;
		// "-1" becomes -1, "true" becomes true, and "abc" stays a string.
		return int.TryParse(text, out number) ? number : bool.TryParse(text, out flag) ? flag : (object)text;
	}

	// Which of GameUIController's GameObjects are active, and Time.timeScale.
	static void PrintActive(GameUIController ui) {
		// Components stand for their objects; null and inactive ones drop out, and the names are
		// field names as Build set them.
		var active = Fields.Select(f => f.GetValue(ui))
			.Select(v => v is Component ? ((Component)v).gameObject : v as GameObject)
			.Where(o => o != null && o.activeSelf).Select(o => o.name);
		Console.WriteLine("active: " + string.Join(" ", active) + " | timeScale " + Time.timeScale);
	}
}
