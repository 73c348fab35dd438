using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time, in this one class, each on a fresh scene.
public class GameTests {
	public GameTests() {
		Engine.Reset();
		Program.BuildScene();
	}

	private static void Run(params string[] lines) {
		foreach (string line in lines) {
			Assert.True(Program.Command(line), line);
		}
	}

	private static LevelController Levels => Program.Get("LevelController").GetComponent<LevelController>();

	[Fact]
	public void StartGameStartsTheFirstLevel() {
		Run("click Start game");
		Assert.Equal(0, Levels.level);
		Assert.False(Program.Get("Menu").activeSelf);
		Assert.True(Program.Get("Main Camera").activeSelf);
		Assert.True(Screen.lockCursor);
		Assert.True(Program.Get("Player").GetComponent<CharacterMotor>().canControl);
		Vector3 levelPosition			= Program.Get("Level1").transform.position;
		Assert.Equal(levelPosition + Vector3.up * 2, Program.Get("Player").transform.position);
		Assert.Equal(levelPosition, Assert.Single(Engine.scene, o => o.name == "Platform(Clone)").transform.position);
	}
}
