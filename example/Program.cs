// Does the engine's part for the scripts: builds the level, then plays one frame a line of input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Builds the level, then plays one frame per line of standard input until it ends, printing the
// frame number and Step's summary of both players and the sounds started. Step turns the line's
// words into collisions or buttons, runs FixedUpdate then Update on every live object, and
// rebuilds the level once the scripts have unloaded it.
Level.Build();
string line;
for (int frame = 1; (line = Console.ReadLine()) != null; frame++) {
	// RemoveEmptyEntries drops runs of spaces, so a blank line still plays a frame, with no words.
	Console.WriteLine(frame + ": " + Level.Step(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
}

public static class Level {
	public static GameObject Platform, Player1, Player2;

	// As Unity loads the level: every object made, then Awake on each, then Start.
	public static void Build() {
		GameObject hit = new GameObject("hit"), jump = new GameObject("jump"), music = new GameObject("Music");
		hit.AddComponent<AudioSource>();
		jump.AddComponent<AudioSource>();
		music.AddComponent<MusicBehaviour>();
		Platform = new GameObject("Platform");
		Player1 = Player("Player1", "walk", "jump", "die", "attack");
		// Player2 has no attack clip, so the stub's Play does nothing when asked to play attack on
		// it.
		Player2 = Player("Player2", "walk", "jump", "die");
		GameObject[] made = { hit, jump, music, Platform, Player1, Player2 };
		foreach (string message in new[] { "Awake", "Start" }) {
			foreach (GameObject o in made) o.SendMessage(message);
		}
	}

	static GameObject Player(string name, params string[] clips) {
		GameObject player = new GameObject(name) { tag = "Player" };
		Animation animation = player.AddComponent<Animation>();
		foreach (string clip in clips) animation.AddClip(new AnimationClip(), clip);
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<PlayerBehaviour>().speed = 5;
		return player;
	}

	/// <summary>
	/// Gives one contact whose normal names the side touched: up for landing on top, left or right
	/// for a side.
	/// </summary>
	static Collision Touch(GameObject other, Vector3 normal) {
		return new Collision { gameObject = other, contacts = new[] { new ContactPoint { normal = normal } } };
	}

	// Physics' words for Player1 first, every other word a button; then FixedUpdate and Update.
	public static string Step(params string[] words) {
		AudioSource hit = GameObject.Find("hit").audio, jump = GameObject.Find("jump").audio;
		// The stub's Play only sets this flag, so it is cleared every frame and the summary lists
		// only sounds started in this one.
		hit.isPlaying = jump.isPlaying = false;
		Input.pressed = new List<string>();
		foreach (string word in words) {
			switch (word) {
				case "land": Player1.SendMessage("OnCollisionStay", Touch(Platform, Vector3.up)); break;
				case "wall": Player1.SendMessage("OnCollisionStay", Touch(Platform, Vector3.left)); break;
				case "meet":
					Player1.SendMessage("OnCollisionStay", Touch(Player2, Vector3.left));
					Player2.SendMessage("OnCollisionStay", Touch(Player1, Vector3.right));
					break;
				case "leave": Player1.SendMessage("OnCollisionExit", new Collision { gameObject = Platform }); break;
				case "fall": Player1.transform.position = new Vector3(0, -6, 0); break;
				default: Input.pressed.Add(word); break;
			}
		}
		foreach (string message in new[] { "FixedUpdate", "Update" }) {
			// The object list is a snapshot taken per message, so objects unloaded partway through
			// still receive it.
			foreach (GameObject o in GameObject.FindObjectsOfType<GameObject>()) o.SendMessage(message);
		}
		string shown = Show(Player1) + " | " + Show(Player2) + " | sounds:" + (hit.isPlaying ? " hit" : "") + (jump.isPlaying ? " jump" : "");
		// LoadLevel drops every object not kept, so Find stops returning this Player1 once a
		// script has reloaded; the summary above still shows the frame before.
		if (GameObject.Find("Player1") != Player1) {
			MusicBehaviour first = MusicBehaviour.Instance;
			Build();
			int copies = GameObject.FindObjectsOfType<GameObject>().Count(o => o.name == "Music");
			shown += " | level reloaded: Music objects " + copies + ", first kept " + (MusicBehaviour.Instance == first);
		}
		return shown;
	}

	static string Show(GameObject player) {
		return player.name + " " + (player.animation.playing ?? "-") + ">" + (player.animation.queued ?? "-")
			+ " v" + player.rigidbody.velocity + (player.collider.isTrigger ? " trigger" : "");
	}
}
