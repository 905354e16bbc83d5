// The tests' world: the engine stand-in is one world for the whole process, so each test starts
// as a new process would, from a fresh scene load with its own empty data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
	protected World()
	{
		string data = Path.Combine(Path.GetTempPath(), "icecream-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("ICECREAM_DATA", data);
		Reset();
	}

	static readonly List<KeyValuePair<FieldInfo, object>> firstValues = new List<KeyValuePair<FieldInfo, object>>();

	// The statics as a new process has them, read before any test runs the game.
	static World()
	{
		foreach (Type type in typeof(PluginScript).Assembly.GetTypes()) {
			if (type.ContainsGenericParameters) continue;
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		}
	}

	/// <summary>Every static of the game and its stand-ins back to its first value; an empty collection is a new one.</summary>
	protected static void Reset()
	{
		foreach (var first in firstValues) {
			object value = first.Value;
			if (value is IEnumerable items && !(value is string) && !(value is Array) && !items.GetEnumerator().MoveNext()) value = Activator.CreateInstance(value.GetType());
			first.Key.SetValue(null, value);
		}
		UnityEngine.Random.InitState(7);
	}

	/// <summary>Starts the program: the scenes registered, Menus loaded, its first frames run.</summary>
	protected static void Start(float seconds = 2.5f)
	{
		Host.Start();
		Host.Wait(seconds);
	}

	/// <summary>The app closed and opened again, its saved data kept.</summary>
	protected static void Restart(float seconds = 2.5f)
	{
		Reset();
		Start(seconds);
	}

	public void Dispose()
	{
		Assert.Empty(Engine.errors);
	}
}
