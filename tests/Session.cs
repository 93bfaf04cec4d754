using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the start (example/): its scenes, its commands. Each test begins with no prefs.
/// </summary>
public abstract class Session {
	StringWriter log;

	protected Session() {
		ObscuredPrefs.DeleteAll();
	}

	/// <summary>
	/// A new run of the program: no objects, and the statics of the game and of the plugin stand-ins as
	/// they are at a start; the prefs stay. setup runs before the splash screen loads.
	/// </summary>
	protected void Launch(int notification = -1, Action setup = null) {
		Engine.Reset();
		foreach(Type t in typeof(GlobalValue).Assembly.GetTypes().Where(t => t.Namespace == null && !t.ContainsGenericParameters))
			foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if(!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		BGSound.fadeIn = true;
		log = new StringWriter();
		Console.SetOut(log);
		if(setup != null) setup();
		Program.Start(notification);
	}

	protected void Do(params string[] commands) {
		foreach(string command in commands) Program.Command(command);
	}

	protected string Log { get { return log.ToString(); } }

	protected static int Pref(string key) {
		return ObscuredPrefs.GetInt(key);
	}

	protected static bool Shown(string name) {
		return GameObject.Find(name) != null;
	}

	protected static bool Exists(string name) {
		return Engine.objects.Any(o => o.name == name);
	}

	protected static T Get<T>(string name) where T : Component {
		return Engine.objects.First(o => o.name == name).GetComponent<T>();
	}

	protected static string Text(string name) {
		return Get<Text>(name).text;
	}
}
