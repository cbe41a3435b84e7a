/*
 * Drives Level frame by frame and checks what the player and music scripts are expected to do:
 * running speed, jumping only when touching, who dies at a meeting or a wall, and a fall reloading
 * the level while keeping one Music object. Each test starts from a freshly unloaded and rebuilt
 * level.
 */
using UnityEngine;
using Xunit;
using static Level;

// One class, so that its tests, which share the stand-in's level, don't run in parallel.
public class LevelTests {
	/// <summary>
	/// LoadLevel drops the previous test's objects except those kept by DontDestroyOnLoad, so Build
	/// gives fresh players.
	/// </summary>
	public LevelTests() {
		Application.LoadLevel("Level");
		Build();
	}

	/// <summary>
	/// Dead means playing the die clip and having a trigger collider; both are checked, so either
	/// one alone fails.
	/// </summary>
	static void AssertDead(GameObject player, bool dead) {
		Assert.Equal(dead, player.animation.IsPlaying("die"));
		Assert.Equal(dead, player.collider.isTrigger);
	}

	[Fact]
	public void RunRaisesSpeedWhileAlive() {
		Step();
		Assert.Equal(5, Player1.rigidbody.velocity.x);
		Player1.rigidbody.velocity = new Vector3(7, 0, 0);
		Step();
		Assert.Equal(7, Player1.rigidbody.velocity.x);
		Step("wall");
		Assert.Equal(-3, Player1.rigidbody.velocity.x);
	}

	[Fact]
	public void JumpOnlyWhileTouching() {
		Step("land");
		Step("Jump");
		Assert.Equal(8, Player1.rigidbody.velocity.y);
		Assert.True(GameObject.Find("jump").audio.isPlaying);
		Assert.Equal("jump", Player1.animation.playing);
		Assert.Equal("walk", Player1.animation.queued);
		Step("leave");
		Step("Jump");
		Assert.Equal(8, Player1.rigidbody.velocity.y);
	}

	[Fact]
	public void AttackerWinsAMeetingAndAWallKills() {
		Step("land");
		Step("Fire1");
		Assert.Equal("attack", Player1.animation.playing);
		Assert.Equal("walk", Player1.animation.queued);
		Assert.Null(Player2.animation.queued);
		Step("meet");
		AssertDead(Player1, false);
		AssertDead(Player2, true);
		Assert.True(GameObject.Find("hit").audio.isPlaying);
		Step("wall");
		AssertDead(Player1, true);
	}

	[Fact]
	public void MeetingWithoutAttackKillsAndTheDeadDontAttack() {
		Step("meet");
		Step("Fire1");
		AssertDead(Player1, true);
	}

	[Fact]
	public void FallKillsThenReloadsWithOneMusic() {
		GameObject player = Player1;
		MusicBehaviour music = MusicBehaviour.Instance;
		Step("fall");
		AssertDead(player, true);
		Assert.Same(player, GameObject.Find("Player1"));
		// The fall kills in one frame and the reload happens a frame later.
		Step();
		Assert.NotSame(player, GameObject.Find("Player1"));
		Assert.Same(music, MusicBehaviour.Instance);
		Assert.Single(GameObject.FindObjectsOfType<GameObject>(), o => o.name == "Music");
	}
}
