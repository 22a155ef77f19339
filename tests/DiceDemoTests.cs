/*
 * Plays the dice board demo scene and checks three things: a roll moves the pawn by the two dice's
 * total, the board wraps from square 39 back to 0, and the dice's impact sound sets its volume
 * from the collision. Each test runs in its own Sandbox.run, opens the "dice" scene with
 * Play.start and moves game time on with Play.wait, so animations and coroutines finish before the
 * asserts read their results.
 */
using UnityEngine;
using Xunit;

// The dice board demo (BGController, BGPlayer, SideDetector, SoundFX).
public class DiceDemoTests
{
	[Fact]
	public void rollHopsThePawnByTheDiceTotalAndMenuOpensTheMenuScene()
	{
		Sandbox.run(() => {
			Play.start("dice");
			BGPlayer pawn = EngineHost.findActive("BGPlayer").GetComponent<BGPlayer>();
			Vector3 start = pawn.transform.position;
			Play.click("RollButton");
			// Game time for the thrown dice to settle, so each Dice.roll holds a face from 1 to 6
			// when it is read.
			Play.wait(1.6f);
			int total = 0;
			foreach (string name in new[] { "Dice0", "Dice1" }) {
				GameObject die = EngineHost.findActive(name);
				int face = die.GetComponent<Dice>().roll;
				Assert.InRange(face, 1, 6);
				total += face;
			}
			// Long enough for the pawn to hop every square, even for the largest total of 12.
			Play.wait(15f);
			Assert.Equal(total, pawn.curPos);
			// The pawn moves along z for no more than ten squares: a total of 7 gives z + 7, but a
			// total of 12 gives curPos 12 and only z + 10.
			Assert.Equal(System.Math.Min(total, 10), pawn.transform.position.z - start.z, 2);
			Assert.Equal(start.y, pawn.transform.position.y, 2);
			Play.click("MenuButton");
			Play.wait(0.1f);
			Assert.True(Play.isShown("HomeMenu"));
		});
	}

	[Fact]
	public void pawnGoesRoundTheFortySquareLoop()
	{
		Sandbox.run(() => {
			Play.start("dice");
			BGPlayer pawn = EngineHost.findActive("BGPlayer").GetComponent<BGPlayer>();
			BGController board = EngineHost.findActive("BGController").GetComponent<BGController>();
			pawn.curPos = 38;
			Vector3 start = pawn.transform.position;
			// Calls the coroutine with a fixed total of 3, skipping the dice: 38 + 3 = 41 wraps to
			// square 1, one step before the corner at 39 and two after it, so x drops by 2 and z
			// grows by 1.
			board.StartCoroutine(board.RollComplete(3));
			Play.wait(4f);
			Assert.Equal(1, pawn.curPos);
			Assert.Equal(-2f, pawn.transform.position.x - start.x, 2);
			Assert.Equal(1f, pawn.transform.position.z - start.z, 2);
		});
	}

	[Fact]
	public void impactVolumeFollowsTheFastestDirectionUpToTheDefault()
	{
		Sandbox.run(() => {
			Play.start("dice");
			Play.click("RollButton");
			SoundFX sound = EngineHost.findActive("Dice0").GetComponent<SoundFX>();
			AudioSource source = sound.GetComponent<AudioSource>();
			// The test builds the Collision from a velocity only. (-4, 2.5, 1) gives volume 0.5
			// here and (0, 0, 9) gives 1, the most it reaches. (-6, -6, 0.5) plays nothing.
			sound.OnCollisionEnter(new Collision(new Vector3(-4, 2.5f, 1), null));
			Assert.Equal(0.5f, source.volume, 3);
			Assert.True(source.isPlaying);
			sound.OnCollisionEnter(new Collision(new Vector3(0, 0, 9), null));
			Assert.Equal(1f, source.volume, 3);
			// Stopped so that the last isPlaying check can only be true if that third hit starts
			// the sound.
			source.Stop();
			sound.OnCollisionEnter(new Collision(new Vector3(-6, -6, 0.5f), null));
			Assert.False(source.isPlaying);
		});
	}
}
