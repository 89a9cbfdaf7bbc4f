using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Example;

// Each test starts the game as a new player process would: the game's static state back to its first values.
static class Fresh
{
	static readonly Dictionary<FieldInfo, object> first = new Dictionary<FieldInfo, object>();

	[ModuleInitializer]
	internal static void Remember()
	{
		// Open generic types are skipped, since their static fields cannot be read without type
		// arguments.
		foreach (var type in typeof(Globals).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) first[f] = Copy(f.GetValue(null));
	}

	/// <summary>
	/// Arrays and collections are copied so a test's writes never reach the first values.
	/// </summary>
	static object Copy(object v) => v switch
	{
		Array a => a.Clone(),
		ICollection c => Activator.CreateInstance(c.GetType(), c),
		_ => v,
	};

	public static void Start(string scene)
	{
		foreach (var pair in first) pair.Key.SetValue(null, Copy(pair.Value));
		GameAnalyticsSDK.GameAnalytics.Events.Clear();
		Program.Start(scene);
	}
}
