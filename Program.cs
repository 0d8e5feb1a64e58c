// The host's part: lays out the greenhouse, runs frames with a visitor's walk through and prints
// what each script did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Builds a greenhouse scene, attaches each script to its object and then drives it from Main. Main
/// sends the trigger, mouse, key and collision messages a visitor would cause, steps quarter-second
/// frames through Frames and prints the results with their times. The constructor only wires
/// objects together; the scripts act once Engine.Step finds their objects in GameObject.scene.
/// </summary>
public class Greenhouse
{
	/// <summary>
	/// Tagged Player; the tests show the door, bell and ATM ignoring an untagged collider but
	/// reacting to this one.
	/// </summary>
	public readonly Collider player = new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();
	public readonly Renderer lamp = new GameObject("Lamp").AddComponent<Renderer>();
	public readonly GoToATM atm = new GameObject("ATM").AddComponent<GoToATM>();
	public readonly GameObject door = new("Door"), bell = new("Bell"), screen = new("Screen"), visitor = new("Visitor");
	public readonly GameObject[] infos = { new("ToolCabinet"), new("Body_1_69"), new("Bucket") };
	public readonly VideoPlayer beamer = new GameObject("Beamer").AddComponent<VideoPlayer>();
	public readonly SpawnManager entrance = new GameObject("Entrance").AddComponent<SpawnManager>();

	public Greenhouse()
	{
		lamp.gameObject.AddComponent<ChangingCoulor>();
		atm.playercam = new GameObject("PlayerCam").AddComponent<Camera>();
		atm.ATMCam = new GameObject("ATMCam").AddComponent<Camera>();
		atm.ATMCam.enabled = false;
		door.AddComponent<OpenDoor>();
		bell.AddComponent<RingaBell>();
		screen.AddComponent<StartMovie>().thisBeamer = beamer.gameObject;
		foreach (var info in infos) info.AddComponent<InfoProvider>();
		visitor.AddComponent<Walking>();
		// Engine.Step runs only behaviours of objects in the scene, so the template's Walking
		// stays idle; each copy SpawnManager makes is a new GameObject, which joins the scene and
		// walks.
		GameObject.scene.Remove(visitor); // the person to copy, not in the scene itself
		entrance.person = visitor;
		entrance.spawnPoint = new GameObject("SpawnPoint").transform;
	}

	/// <summary>
	/// Runs one frame per started quarter second, so Frames(5) is 20 frames. The key reaches only
	/// the first frame, so Frames(1, "r") presses r once.
	/// </summary>
	public static void Frames(float seconds, string key = null)
	{
		for (float t = 0; t < seconds; t += 0.25f, key = null) Engine.Step(0.25f, key);
	}

	static void Print(string what) => Console.WriteLine($"{Time.time,5} s  {what}");

	static void Main()
	{
		var g = new Greenhouse();
		Frames(0.25f);
		Print($"{g.lamp.material.color}");
		g.door.SendMessage("OnTriggerEnter", g.player);
		Frames(5);
		Print($"{g.lamp.material.color}, door open at {g.door.transform.eulerAngles.y:F1} degrees");
		g.door.SendMessage("OnTriggerExit", g.player);
		g.bell.SendMessage("OnTriggerEnter", g.player);
		Frames(5);
		Print($"door shut at {g.door.transform.eulerAngles.y:F1} degrees, bell plays: {g.bell.GetComponent<AudioSource>().isPlaying}");

		Input.mousePosition = new Vector3(300, 200, 0);
		// Each message gets its own frame because Step empties GUI.shown before OnGUI refills it.
		foreach (var thing in g.infos.Append(g.screen))
			foreach (var message in new[] { "OnMouseOver", "OnMouseDown", "OnMouseUp", "OnMouseExit" })
			{
				thing.SendMessage(message);
				Frames(0.25f);
				Print($"{thing.name} after {message}: {string.Join(" | ", GUI.shown)}");
			}

		Print($"video plays: {g.beamer.isPlaying}");
		g.atm.gameObject.SendMessage("OnTriggerEnter", g.player);
		// Read before the r frame switches the cameras back.
		var inAtm = $"player camera {g.atm.playercam.enabled}, ATM camera {g.atm.ATMCam.enabled}";
		Frames(0.25f, "r");
		Print($"in the ATM: {inAtm}; after r: player camera {g.atm.playercam.enabled}, ATM camera {g.atm.ATMCam.enabled}");

		// At about 14.5 s several copies exist; copies are appended, so First is the earliest.
		var first = GameObject.scene.First(o => o.name == "Visitor(Clone)");
		var before = first.transform.eulerAngles.y;
		first.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = new GameObject("Wall").AddComponent<Collider>() });
		Frames(0.25f);
		Print($"first visitor bumps into a wall: heading {before:F1} then {first.transform.eulerAngles.y:F1} degrees");
		Frames(10);
		foreach (var v in GameObject.scene.Where(o => o.name == "Visitor(Clone)"))
			Print($"visitor at {v.transform.position}, heading {v.transform.eulerAngles.y:F1} degrees");
	}
}
