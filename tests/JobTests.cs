/*
 * Each test drives the game through Program.Command and reads back the shown buttons, bar fills,
 * positions and Data. With deltaTime at 0.125, the expected positions come to 0.5 units per held
 * frame, so "d 4" puts the player at (2, 0), where its collider touches the Slime's trigger at (3,
 * 0). Eight frames make one game second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of the game: each loads the level with progress cleared and plays it as a player does.
// All in one class, so that they never run in parallel over the engine's static state.
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Program.Load();
    }

    static void Play(params string[] commands)
    {
        // A rejected command, such as a click on a hidden button, returns text and fails the test
        // here.
        foreach (string command in commands)
            Assert.Null(Program.Command(command));
    }

    static void Tame()
    {
        Play("d 4", "click A", "click Pet", "wait 9", "click Pet");
    }

    static float Fill(string name)
    {
        return Object.FindObjectsOfType<Image>().Single(i => i.gameObject.name == name).fillAmount;
    }

    static Vector2 Position()
    {
        return Game.Get<Player>().transform.position;
    }

    [Fact]
    public void WalksWithKeysAndDPadButNotInBattle()
    {
        // Each command moves the player only for its held frames: 2 frames of 0.5 give 1 unit
        // right, then 1 unit up.
        Play("d 2", "up 2");
        Assert.Equal(new Vector2(1, 1), Position());

        Play("d 2", "click A", "a 4");
        // From (2, 1) the Slime is about 1.41 away, inside the reach of 1.5; the held a key then
        // leaves the player where it is during the battle.
        Assert.Equal(new Vector2(2, 1), Position());
        Assert.Equal("the controls are hidden", Program.Command("up 2"));
    }

    [Fact]
    public void FacesTheWayItWalks()
    {
        Input.held.Add(KeyCode.A);
        Engine.Frame();
        Input.held.Clear();
        Animator animator = Game.Get<Player>().GetComponent<Animator>();
        Assert.True(animator.enabled && animator.GetBool("Left") && !animator.GetBool("Right") && !animator.GetBool("Idle"));

        Engine.Frame();
        Assert.False(animator.enabled);
        Assert.Equal("Left", Game.Get<Player>().GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void HealsOnePercentOfMaxHealthASecondOutOfBattle()
    {
        Play("d 4", "click A", "click Punch", "wait 9", "click Run");
        Assert.Equal(50f / 55, Fill("Player health"), 4);
        // Eight frames of 0.125 make one second, and the expected rise of 0.55 is one percent of
        // 55.
        Play("wait 8");
        Assert.Equal(50.55f / 55, Fill("Player health"), 4);
    }

    [Fact]
    public void MeetsAWildMonster()
    {
        Play("d 4");
        Assert.Equal(new[] { "A" }, Program.Buttons());
        // Walking back to (0, 0) puts the Slime 3 away, so the trigger exits and the A button
        // goes.
        Play("a 4");
        Assert.Empty(Program.Buttons());
    }

    [Fact]
    public void StartsABattle()
    {
        Play("d 4", "click A", "wait 4");
        Assert.Equal(GameState.Battle, Game.state);
        Assert.False(Game.Get<ControlsPanel>().gameObject.activeSelf);
        Assert.Equal(new[] { "Punch", "Pet", "Run" }, Program.Buttons());
        // Index 0 is the Slime's UI group, because FindObjectsOfType keeps creation order and
        // BuildLevel makes the Slime first.
        Assert.Equal(1, Object.FindObjectsOfType<CanvasGroup>()[0].alpha);
        // (2, 1) is the Slime's battle point.
        Assert.Equal(new Vector2(2, 1), Position());
    }

    [Fact]
    public void PlaysARoundOfTurns()
    {
        Data.level = 2;
        Play("d 4", "click A", "click Punch", "wait 1");
        Assert.Equal(10f / 30, Fill("Slime health"), 4);
        Assert.Equal(new[] { "Run" }, Program.Buttons());

        Play("wait 8");
        Assert.Equal(50f / 55, Fill("Player health"), 4);
        Assert.Equal(new[] { "Punch", "Pet", "Run" }, Program.Buttons());
    }

    [Fact]
    public void RunsAway()
    {
        Play("d 4", "click A", "click Punch", "wait 9", "click Pet", "click Run", "wait 4");
        Assert.Equal(1, Fill("Slime health"));
        Assert.Equal(1, Fill("Slime wildness"));
        Assert.Equal(GameState.Normal, Game.state);
        Assert.True(Game.Get<ControlsPanel>().gameObject.activeSelf);
        Assert.False(Game.Get<BattlePanel>().gameObject.activeSelf);
        Assert.Empty(Program.Buttons());
    }

    [Fact]
    public void DefeatsAMonster()
    {
        Play("d 4", "click A", "click Punch", "wait 9", "click Punch", "wait 9", "click Punch");
        Assert.Equal(2, Data.level);
        Assert.False(Data.GetMonster(0));
        Assert.Equal("Wolf", Object.FindObjectsOfType<Enemy>().Single().gameObject.name);
        Assert.Equal(60, Game.Get<Player>().GetComponent<Monster>().maxHealth);
    }

    [Fact]
    public void TamesAMonsterAndLearnsItsSkills()
    {
        Tame();
        Assert.Equal(3, Data.level);
        Assert.True(Data.GetTamed(0));
        Assert.False(Data.GetMonster(0));

        // Nine held frames move the player 4.5 units left, from x 2 to -2.5, within reach of the
        // Wolf at (-3, 0).
        Play("a 9", "click A");
        Assert.Equal(new[] { "Punch", "Pet", "Bite", "Lick", "Run" }, Program.Buttons());
    }

    [Fact]
    public void LosesToAReloadThatKeepsProgress()
    {
        Tame();
        Play("a 9", "click A");
        Player before = Game.Get<Player>();
        Play("click Lick", "wait 9", "click Lick", "wait 9", "click Lick", "wait 9");

        Assert.Equal(4, Data.level);
        Assert.NotSame(before, Game.Get<Player>());
        Assert.Equal(1, Fill("Player health"));
        // The rebuilt level shows the tame Slime's sprite in place of the wild one.
        Assert.Equal(new[] { "Player", "Tame Slime", "Wolf" }, Object.FindObjectsOfType<SpriteRenderer>().Select(r => r.gameObject.name));
    }

    [Fact]
    public void OnlyThePlayerMeetsAMonster()
    {
        // Index 1 is the Wolf. At (2, 0) its radius-1 trigger touches the Slime's trigger at
        // distance 1, while the player at (0, 0), 2 away, stays out of reach, so no button may
        // appear.
        Object.FindObjectsOfType<Enemy>()[1].transform.position = new Vector2(2, 0);
        Play("wait 1");
        Assert.Empty(Program.Buttons());
    }
}
