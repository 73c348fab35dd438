/*
 * Drives the game through Program.Command strings, then checks the level controller, the player,
 * the platforms, the drawn buttons and the engine's statics. The constructor resets the static
 * engine and rebuilds the scene, so every test starts at the main menu with its first frame
 * already run. Run fails the test, naming the line, on any command that Command rejects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time, in this one class, each on a fresh scene.
public class GameTests {
	public GameTests() {
		// Without the reset, an earlier test's objects would stay in Engine.scene, and Get, which
		// takes the first name match, could find them.
		Engine.Reset();
		Program.BuildScene();
	}

	private static void Run(params string[] lines) {
		foreach (string line in lines) {
			Assert.True(Program.Command(line), line);
		}
	}

	private static LevelController Levels => Program.Levels;
	private static GameObject Player => Program.Get("Player");
	private static bool Shows(string name) => Program.Get(name).activeSelf;
	private static Vector3[] Platforms => Engine.scene.Where(o => o.name == "Platform(Clone)").Select(o => o.transform.position).ToArray();
	private static bool Control => Player.GetComponent<CharacterMotor>().canControl;
	/// <summary>
	/// The tap's y of 650 falls inside the second of the stacked 100-high buttons (615 to 715) when
	/// they are laid out as in the level chooser.
	/// </summary>
	private static readonly string[] ToMainMenu	= { "press Escape", "tap 900 650" };

	[Fact]
	public void HoverSpinsTheCubeAndLeaveTurnsItBack() {
		Transform cube				= Program.Get("Start game cube").transform;
		Run("hover Start game");
		Assert.Equal(30, cube.rotation.eulerAngles.y, 3);
		Run("leave Start game");
		Assert.Equal(0, cube.rotation.eulerAngles.y);
	}

	[Fact]
	public void StartGameStartsTheFirstLevel() {
		Run("click Start game");
		Assert.Equal(0, Levels.level);
		Assert.False(Shows("Menu"));
		Assert.True(Shows("Main Camera") && Screen.lockCursor && Control);
		Assert.Equal(new Vector3(100, 12, 0), Player.transform.position);
		Assert.Equal(new Vector3(100, 10, 0), Assert.Single(Platforms));
	}

	[Fact]
	public void ChooserOffersTheReachedLevelsWithTheirTimes() {
		// "wait 3" is 30 frames of 0.1 s, so 3 s are kept as the first level's time. Reaching the
		// first goal lets the chooser offer two levels.
		Run("click Start game", "wait 3", "reach", "press Jump");
		Run(ToMainMenu);
		// The tap at (10, 10) misses every button; it only runs two more frames before the checks.
		Run("click Choose level", "tap 10 10");
		Assert.False(Shows("Menu"));
		Assert.Equal(new[] { "Level 1: 3 s", "Level 2" }, Engine.buttons.Select(b => b.text));
		// This point lies in the chooser's second button, so level index 1 starts.
		Run("tap 900 650");
		Assert.False(Shows("ChooseMenu"));
		Assert.Equal(1, Levels.level);
		Assert.True(Control);
	}

	[Fact]
	public void ExitQuits() {
		Run("click Exit");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void Fire1MovesThePlatformUnderThePlayer() {
		Run("click Start game", "move 105 12 3", "press Fire1");
		// Fire1 moves the one platform rather than adding one: (105, 12, 3) minus 2 in y. The list
		// holds both the start place and the new place.
		Assert.Equal(new Vector3(105, 10, 3), Assert.Single(Platforms));
		Assert.Equal(2, Player.GetComponent<PlatformsContorller>().listPlatforms.Count);
	}

	[Fact]
	public void FinishingKeepsTheTimeAndShowsThePlatformsThenTheNextLevel() {
		Run("click Start game", "move 105 12 3", "press Fire1", "wait 3", "reach");
		Assert.Equal(3, Levels.timerLevels[0]);
		Assert.True(Shows("Final Camera 1") && !Control);
		// The expected platforms are the moved one, then one more at each recorded place, start
		// first.
		Assert.Equal(new[] { new Vector3(105, 10, 3), new Vector3(100, 10, 0), new Vector3(105, 10, 3) }, Platforms);
		Run("wait 2");
		Assert.Equal(1, Levels.level);
		Assert.True(Shows("Main Camera") && !Shows("Final Camera 1"));
	}

	[Fact]
	public void HitOrRestartStartsTheLevelOver() {
		Run("click Start game", "move 105 12 3", "press Fire1", "wait 2", "hit");
		// The hit brings back the single platform at the level's start.
		Assert.Equal(new Vector3(100, 10, 0), Assert.Single(Platforms));
		Run("move 105 12 3", "press Restart");
		Assert.Equal(new Vector3(100, 12, 0), Player.transform.position);
		Run("wait 1", "reach");
		// Restart also restarts the timer, so only the last 1 s counts.
		Assert.Equal(1, Levels.timerLevels[0]);
	}

	[Fact]
	public void InputIsIgnoredInTheMenuAndBehindTheFinalCamera() {
		// Before a level starts, control is off, so Fire1 places nothing and Escape does not
		// pause.
		Run("press Restart", "hit", "press Fire1", "press Escape");
		Assert.True(Shows("Menu") && !Control);
		Assert.Empty(Platforms);
		Assert.Equal(1, Time.timeScale);
		Run("click Start game", "reach", "press Restart", "hit", "press Fire1", "press Escape");
		Assert.True(Shows("Final Camera 1") && !Shows("Main Camera"));
		Assert.Empty(Player.GetComponent<PlatformsContorller>().listPlatforms);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AfterTheLastLevelTheMenuComesBackAndOffersAllLevels() {
		Run("click Start game");
		// After the fourth reach, the chooser's cap at maxLevel - 1 gives indices 0 to 3, which is
		// four buttons.
		for (int i = 0; i < 4; i++) {
			// Jump skips the wait; only level index 3 lets the player look straight down
			Assert.Equal(i == 3 ? -90 : -60, Program.Get("Main Camera").GetComponent<MouseLook>().minimumY);
			Run("reach", "press Jump");
		}
		Assert.True(Shows("Menu") && !Screen.lockCursor && Screen.showCursor);
		Run("click Choose level");
		Assert.Equal(4, Engine.buttons.Count);
	}

	[Fact]
	public void PauseFreezesTimeAndItsButtonsResumeOrLeave() {
		// With timeScale at 0 the frames get no deltaTime, so the two paused seconds add nothing
		// to the timer, and the best time later is 1 s.
		Run("click Start game", "press Escape", "wait 2", "tap 10 10");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Screen.lockCursor || Control);
		// The point (900, 500) lies in the first button, from y 465 to 565.
		Run("tap 900 500");
		Assert.True(Time.timeScale == 1 && Screen.lockCursor && Control);
		Run("wait 1", "reach", "press Jump");
		Assert.Equal(1, Levels.timerLevels[0]);
		Run(ToMainMenu);
		Assert.True(Shows("Menu") && !Shows("Main Camera"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheLowerBestTimeIsKept() {
		Run("click Start game", "wait 2", "reach", "press Jump");
		Run(ToMainMenu);
		Run("click Start game", "wait 3", "reach", "press Jump");
		// Run times of 2 s and then 3 s keep 2; a later run of 1 s replaces it.
		Assert.Equal(2, Levels.timerLevels[0]);
		Run(ToMainMenu);
		Run("click Start game", "wait 1", "reach");
		Assert.Equal(1, Levels.timerLevels[0]);
	}

	[Fact]
	public void TheBoxWaitsThenRisesToItsLengthAndFallsBack() {
		float[] heights				= Enumerable.Range(0, 22).Select(i => { Run("wait 0.1"); return Program.Get("Box").transform.position.y; }).ToArray();
		Assert.All(heights.Take(10), height => Assert.Equal(0, height));
		// After ten still steps, the test expects the box to climb 10 per 0.1 s to its length of
		// 50, come back down to 10 and start climbing again.
		Assert.Equal(new float[] { 10, 20, 30, 40, 50, 50, 40, 30, 20, 10, 10, 20 }, heights.Skip(10));
	}
}
