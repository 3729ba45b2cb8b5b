using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the job tests: a fresh world with every scene registered, what the game prints kept in
/// Output, and the player's commands at hand. A test fails if the game logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Output = new List<string>();

	protected GameTest()
	{
		Engine.Reset();
		Engine.Print = Output.Add;
		Scenes.RegisterAll(Market.GooglePlay);
	}

	/// <summary>Starts as the player does: init for the market, which opens the menu.</summary>
	protected void Start(Market market = Market.GooglePlay)
	{
		Commands.Start(market);
	}

	/// <summary>Runs the player's commands, one a line.</summary>
	protected void Run(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	protected string Screen { get { return Commands.Look(); } }
	protected string Scene { get { return Application.loadedLevelName; } }

	protected static GameObject Find(string name)
	{
		return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject)
			.FirstOrDefault(g => g.name == name);
	}

	protected bool Printed(string text) { return Output.Any(l => l.Contains(text)); }

	public virtual void Dispose()
	{
		Engine.Print = Console.WriteLine;
		Assert.Empty(Engine.Errors);
	}
}
