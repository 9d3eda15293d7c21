// Stand-in for the Unity player, the host's part only: it puts the scene object "Root" with the game's
// Root component into the scene, then runs the console device on standard input and output.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		new GameObject("Root").AddComponent<Root>();
		new Device(Console.In, Console.Out).Run();
	}
}
