/*
 * Runs the program's entry point with console output captured, then checks that each expected
 * event line was printed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests : Scene
{
	[Fact]
	public void S1_TheExamplePlaysItsLevelToTheMainMenu()
	{
		Host.Reset();
		Host.Echo = true;
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			typeof(Level).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		}
		finally
		{
			// Restored in finally, so an entry point that throws still gives the real console
			// back.
			Console.SetOut(console);
		}
		foreach (string line in new[] { "sound: shuriken", "walker killed", "launched up by the spring", "platform gone", "platform back", "scene loaded: MainMenu" })
			Assert.Contains(line, output.ToString());
	}
}
