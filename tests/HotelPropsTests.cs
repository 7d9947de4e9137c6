using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera;
using static HotelExample;

public class HotelPropsTests : StandInTest
{
	[Fact]
	public void Explore()
	{
		EngineHost.RegisterScene(SceneName, 1, () => { BuildScene(); Current.Screens.SelectedScene = Zalmera.Scene.Type.Hallway; });
		Application.LoadLevel(SceneName);
		EngineHost.Step(5);
		var h = Current;
		Console.WriteLine("cam " + Camera.main.transform.position + " scene " + h.Screens.SelectedScene + " bonus " + h.Menu.bonusHeight);
		EngineHost.Step(60);
		Console.WriteLine("cam " + Camera.main.transform.position + " scene " + h.Screens.SelectedScene + " bonus " + h.Menu.bonusHeight);
		foreach (var e in EngineHost.Exceptions) Console.WriteLine(e);
	}
}
