using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static, as Unity's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as play/ does and feeds it input lines, keeping what it prints.
static class Game
{
	static StringWriter output;

	public static void Start(string scene)
	{
		// Each start swaps in a fresh writer, so nothing printed by an earlier test shows up here.
		Console.SetOut(output = new StringWriter());
		Play.Start(scene);
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Play.Line(line);
	}

	// What was printed since the last call.
	public static string Printed()
	{
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	/// <summary>
	/// First live object of that name, in the order made; null when there is none, so Shown and Get
	/// then throw.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	public static bool Shown(string name) => Find(name).activeInHierarchy;
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
}
