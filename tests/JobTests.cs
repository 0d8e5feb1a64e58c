/*
 * Tests each greenhouse script through the messages and quarter-second Frames that a visitor's
 * walk causes. Each test clears GameObject.scene, resets Time.time and builds a fresh Greenhouse,
 * plus an untagged collider, other, to compare with the player. Engine's coroutines and GUI.shown
 * are static and are not reset, but Step resumes only coroutines of behaviours in the current
 * scene and empties GUI.shown every frame.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Greenhouse;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	readonly Greenhouse g;
	readonly Collider other;

	public JobTests()
	{
		GameObject.scene.Clear();
		Time.time = 0;
		g = new Greenhouse();
		other = new GameObject("Wall").AddComponent<Collider>();
	}

	[Fact]
	public void LampStartsAtItsColourThenFadesFromTheShownColourToAPaleOne()
	{
		Frames(0.25f);
		Assert.Equal(new Color(0, 5, 1, 1), g.lamp.material.color);
		// Two seconds on, green has fallen from 5 to near 3; by 4 s the colour stops changing, so
		// the frame at 4 s leaves it as it was.
		Frames(2);
		Assert.InRange(g.lamp.material.color.g, 2.875f, 3f);
		Frames(1.75f);
		var shown = g.lamp.material.color;
		Frames(0.25f);
		Assert.Equal(shown, g.lamp.material.color);
	}

	[Fact]
	public void PlayerInTheAtmSwitchesToItsCameraAndRSwitchesBack()
	{
		g.atm.gameObject.SendMessage("OnTriggerEnter", other);
		Assert.True(g.atm.playercam.enabled && !g.atm.ATMCam.enabled);
		g.atm.gameObject.SendMessage("OnTriggerEnter", g.player);
		Assert.True(!g.atm.playercam.enabled && g.atm.ATMCam.enabled);
		Frames(0.25f, "r");
		Assert.True(g.atm.playercam.enabled && !g.atm.ATMCam.enabled);
	}

	[Fact]
	public void InfoShowsAnIWhileHoveringAndTheTextForTheNameWhileHeld()
	{
		var (cabinet, unlisted) = (g.infos[0], g.infos[2]);
		cabinet.SendMessage("OnMouseOver");
		Frames(0.25f);
		// These rectangles are for the mouse at its default (0, 0, 0); no test moves it.
		Assert.Equal("[-20, 580, 10, 20] i", Assert.Single(GUI.shown));
		cabinet.SendMessage("OnMouseDown");
		Frames(0.25f);
		Assert.StartsWith("[100, 100, 200, 100] This is the tool cabinet,", Assert.Single(GUI.shown));
		cabinet.SendMessage("OnMouseUp");
		cabinet.SendMessage("OnMouseExit");
		unlisted.SendMessage("OnMouseDown");
		Frames(0.25f);
		Assert.Equal("[100, 100, 200, 100] Something is not right here", Assert.Single(GUI.shown));
		unlisted.SendMessage("OnMouseUp");
		Frames(0.25f);
		Assert.Empty(GUI.shown);
	}

	[Fact]
	public void DoorOpensForThePlayerAndShutsWhenThePlayerLeaves()
	{
		g.door.SendMessage("OnTriggerEnter", other);
		Frames(5);
		Assert.Equal(0, g.door.transform.eulerAngles.y);
		g.door.SendMessage("OnTriggerEnter", g.player);
		g.door.SendMessage("OnTriggerExit", other);
		Frames(5);
		Assert.InRange(g.door.transform.eulerAngles.y, 89, 90);
		g.door.SendMessage("OnTriggerExit", g.player);
		Frames(5);
		// Closing gets back to within 1.2 degrees of shut in the 20 frames, not exactly to 0.
		Assert.InRange(g.door.transform.eulerAngles.y, 0, 1.2f);
	}

	[Fact]
	public void BellRingsForThePlayerOnly()
	{
		Frames(0.25f);
		g.bell.SendMessage("OnTriggerEnter", other);
		Assert.False(g.bell.GetComponent<AudioSource>().isPlaying);
		g.bell.SendMessage("OnTriggerEnter", g.player);
		Assert.True(g.bell.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SpawnerCopiesThePersonAtTheSpawnPointEverySpawnTime()
	{
		g.entrance.spawnPoint.position = new Vector3(1, 0, 2);
		// Frames from 0 to 2.75 s make no copy; the frame at 3 s makes one, and the next copy
		// comes within the following 3 s.
		Frames(3);
		Assert.DoesNotContain(GameObject.scene, o => o.name == "Visitor(Clone)");
		Frames(0.25f);
		Assert.Equal(new Vector3(1, 0, 2), GameObject.scene.Last().transform.position);
		Frames(3);
		Assert.Equal(2, GameObject.scene.Count(o => o.name == "Visitor(Clone)"));
	}

	[Fact]
	public void ScreenHintsUntilClickedThenPlaysTheBeamer()
	{
		g.screen.SendMessage("OnMouseOver");
		Frames(0.25f);
		Assert.Equal("[-20, 580, 100, 20] click to start", Assert.Single(GUI.shown));
		g.screen.SendMessage("OnMouseDown");
		Frames(0.25f);
		g.screen.SendMessage("OnMouseUp");
		Frames(0.25f);
		Assert.True(g.beamer.isPlaying);
		Assert.Empty(GUI.shown);
	}

	[Fact]
	public void VisitorWalksTurnsOncePerBumpAndTakesANewHeadingEveryFourSeconds()
	{
		Frames(3.5f);
		var visitor = GameObject.scene.Last();
		float heading = visitor.transform.eulerAngles.y, radians = heading * MathF.PI / 180;
		var start = visitor.transform.position;
		Frames(0.25f);
		// One 0.25 s frame moves the visitor 0.225 units along its heading, which is 0.9 units per
		// second, split as sine on x and cosine on z.
		Assert.Equal(MathF.Sin(radians) * 0.225f, visitor.transform.position.x - start.x, 0.001);
		Assert.Equal(MathF.Cos(radians) * 0.225f, visitor.transform.position.z - start.z, 0.001);
		void Bump(string tag, float expected, float seconds = 0.25f)
		{
			other.gameObject.tag = tag;
			visitor.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other });
			Engine.Step(seconds);
			Assert.Equal(expected, visitor.transform.eulerAngles.y, 0.01);
		}
		Bump("Floor", heading);
		Bump("Wall", heading = (heading + 90) % 360);
		// A second wall bump right after the first leaves the heading where the first bump put it.
		Bump("Wall", heading);
		Frames(3);
		Assert.InRange(visitor.transform.eulerAngles.y, heading - 45.01f, heading + 45.01f);
		// Sets the private heading field by name through reflection, so renaming that field breaks
		// this test.
		typeof(Walking).GetField("heading", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(visitor.GetComponent<Walking>(), 300f);
		visitor.transform.eulerAngles = new Vector3(0, 300, 0);
		// From 300 a wall bump aims at 390, that is 30; 318 lies on the way up through 360, not on
		// the 270-degree turn down.
		Bump("Wall", 318, 0.05f); // past 360 to 30, the short way round
	}

	[Fact]
	public void SettingsEnumsKeepTheirStoredNumbers()
	{
		// Pins the number of one member in each enum, so reordering or inserting members fails
		// here.
		Assert.Equal(6, (int)AAMode.DLAA);
		Assert.Equal(1, (int)BloomScreenBlendMode.Add);
		Assert.Equal(2, (int)HDRBloomMode.Off);
		Assert.Equal(2, (int)LensflareStyle34.Combined);
		Assert.Equal(1, (int)TweakMode34.Complex);
	}
}
