/*
 * Plays the game through text commands sent to Game.Do and checks the scene, player, animators and
 * UI that result. Helpers compose those commands: NewGame leads into the house, Walk holds an axis
 * for a time, and OpenLock and SolveLock build on NewGame and ToGarden. Readers such as Position,
 * Talk, ChosenItem and Records look objects up by name or type, so they see whatever scene is
 * loaded at that moment. Heard captures console lines such as "[sound] creak", and Quits listens
 * for Application.quitting. Each test starts over with Game.Start or NewGame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/jobs.md, played through the example's scenes and commands,
/// then the rules those jobs rest on. Zones are 2 x 2 boxes; the player walks 3 units in 0.6 s.</summary>
public class JobTests
{
    /// <summary>
    /// Runs the commands in order; "wait" advances time, and "press", "axis" and "send" feed input
    /// or animation events.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Do(command);
        }
    }

    /// <summary>Holds an axis, forward for positive seconds, back for negative ones.</summary>
    static void Walk(string axis, double seconds) =>
        Play($"axis {axis} {System.Math.Sign(seconds)}", System.FormattableString.Invariant($"wait {System.Math.Abs(seconds)}"), $"axis {axis} 0");

    /// <summary>From the menu's start button into the house, on start point 0 at (0, 0, 0).</summary>
    static void NewGame()
    {
        // Game.Start puts the game at the menu scene, as the main menu test checks.
        Game.Start();
        // The menu's fade still shows "menu" after 0.9 s and "house" after 1.1 s, so 1.1 s is
        // enough to arrive.
        Play("send menu loadAlevel", "wait 1.1");
    }

    /// <summary>
    /// E only starts the pickup; desser and Unstop are the animation's events, sent by hand because
    /// the player stays stopped until Unstop.
    /// </summary>
    static void PickUp() => Play("press E", "send prota desser", "send prota Unstop");

    /// <summary>Picks up the key at (0, 0, 3), then the coin at (0, 0, -3), and stands there.</summary>
    static void CollectKeyAndCoin()
    {
        // 0.6 s at 5 units a second is 3 units, onto the key; -1.2 s then walks 6 units back, from
        // z = 3 to z = -3.
        Walk("Vertical", 0.6);
        PickUp();
        Walk("Vertical", -1.2);
        PickUp();
    }

    /// <summary>From the house's start point through the front door at (0, 0, 6) into the garden.</summary>
    static void ToGarden()
    {
        // 1.2 s forward from the start point covers 6 units to the door's zone; E then fades, and
        // 1.1 s covers the load.
        Walk("Vertical", 1.2);
        Play("press E", "wait 1.1");
    }

    /// <summary>Into the garden and the number lock's zone at (3, 0, 0); E opens the panel.</summary>
    static void OpenLock()
    {
        NewGame();
        ToGarden();
        // 0.6 s is 3 units along x, matching the lock at (3, 0, 0) named above.
        Walk("Horizontal", 0.6);
        Play("press E");
    }

    /// <summary>Turns the first digit to 4 and the second to 2, then lets the panel see it solved.</summary>
    static void SolveLock()
    {
        OpenLock();
        // The choice starts on the first digit: four E presses make it 4, D moves to the second
        // digit, two E make it 2, and one 0.02 s frame lets the panel check.
        Play("press E", "press E", "press E", "press E", "press D", "press E", "press E", "wait 0.02");
    }

    static string Heard(params string[] commands)
    {
        // The console writer is put back afterwards so later output is not captured.
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        Play(commands);
        System.Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>Whether the commands raise Application.quitting.</summary>
    static bool Quits(params string[] commands)
    {
        bool quit = false;
        // A local flag set by the handler; the handler is removed again so later tests do not
        // change this flag.
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        Play(commands);
        Application.quitting -= quitting;
        return quit;
    }

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Vector3.ToString rounds to one decimal, so positions compare as strings like "(0.0, 0.0,
    /// -6.0)".
    /// </summary>
    static string Position => Player.transform.position.ToString();
    static CharCtrl Player => Object.FindObjectOfType<CharCtrl>();
    static Animator Animator(string name) => Find(name).GetComponent<Animator>();
    static Transform Inventory => Find("MainCanvas").transform.Find("Inventory");
    static System.Collections.Generic.List<string> Records => Object.FindObjectOfType<inventoryList>().testers;

    /// <summary>The talk panel's line, or null while it is hidden.</summary>
    static string Talk => Find("TalkText")?.GetComponent<Text>().text;

    /// <summary>The chosen inventory item, checking that it alone has ChosenColor and its active flag.</summary>
    static string ChosenItem()
    {
        // Children in their order under Inventory, which is the order of choice.
        Transform[] items = Enumerable.Range(0, Inventory.childCount).Select(Inventory.GetChild).ToArray();
        foreach (Transform item in items)
        {
            bool chosen = item.GetComponent<inventoryElem>().active;
            // Colors are compared as strings, so each item must match ChosenColor if active,
            // NotChosenColor otherwise.
            Assert.Equal((chosen ? Player.ChosenColor : Player.NotChosenColor).ToString(), item.GetComponent<Image>().color.ToString());
        }
        // Single fails the test when no item, or more than one, is active.
        return items.Single(i => i.GetComponent<inventoryElem>().active).GetComponent<inventoryElem>().ObjectName;
    }

    /// <summary>The red pause entry, checking that it alone has its activated flag.</summary>
    static string RedEntry()
    {
        Transform pause = Find("PauseMenu").transform;
        Transform[] entries = Enumerable.Range(0, pause.childCount).Select(pause.GetChild).ToArray();
        Transform red = entries.Single(e => e.GetComponent<Text>().color.ToString() == Color.red.ToString());
        Assert.Equal(new[] { red }, entries.Where(e => e.GetComponent<pauseElem>().activated));
        return red.name;
    }

    [Fact]
    public void SpawnPointIsTheStartPlaceNamedByStarterAndNoMatchLeavesThePlayerWherePlaced()
    {
        NewGame();
        Assert.Equal("(0.0, 0.0, 0.0)", Position);
        // 7 names no start place, so after the reload the player stays where the scene put it, (0,
        // 0, -6).
        Object.FindObjectOfType<StartPlacer>().starter = 7;
        SceneManager.LoadScene("house");
        // Two frames of 0.02 s let the loaded scene run its start code.
        Play("wait 0.04");
        Assert.Equal("(0.0, 0.0, -6.0)", Position);
    }

    [Fact]
    public void VerticalAxisWalksAwayFromTheCameraAndTurnsTheModelUnlessStopped()
    {
        NewGame();
        // 0.2 s at 5 units a second is 1 unit away from the camera.
        Play("axis Vertical 1", "wait 0.2");
        Assert.Equal("(0.0, 0.0, 1.0)", Position);
        Assert.True(Animator("prota").GetBool("walk"));
        // 0.4 s on the horizontal axis adds 2 units along x.
        Play("axis Vertical 0", "axis Horizontal 1", "wait 0.4");
        Assert.Equal("(2.0, 0.0, 1.0)", Position);
        // A quaternion y above 0.6 means the model has turned most of the way toward +x, where a
        // quarter turn gives about 0.707.
        Assert.True(Find("Rotater").transform.rotation.y > 0.6f);
        // Opening the inventory sets stop, so the following wait leaves the position unchanged.
        Play("press I");
        string stopped = Position;
        Play("wait 0.2");
        Assert.Equal(stopped, Position);
        Assert.False(Animator("prota").GetBool("walk"));
    }

    [Fact]
    public void ZoneShowsAFollowingPromptAndEOutsideEveryZoneIsIgnored()
    {
        NewGame();
        Play("press E");
        Walk("Vertical", 0.6);
        Assert.Equal(0, Inventory.childCount);
        Walk("Horizontal", -0.6);
        // The prompt follows the bench, drawn at the bench's screen point.
        Assert.Equal(Camera.main.WorldToScreenPoint(Find("bench").transform.position).ToString(), Find("symbol(Clone)").transform.position.ToString());
        Play("press E");
        Assert.False(Player.Interactive);
        // Leaving the zone destroys the prompt and clears CanInteract.
        Walk("Vertical", 0.6);
        Assert.Null(Find("symbol(Clone)"));
        Assert.False(Player.CanInteract);
    }

    [Fact]
    public void InventoryOpensWithIStopsThePlayerAndChoiceWrapsBothWays()
    {
        NewGame();
        CollectKeyAndCoin();
        Play("press I");
        Assert.True(Inventory.gameObject.activeSelf);
        Assert.True(Player.stop && Player.InventoryActive);
        Assert.Equal("key", ChosenItem());
        // With two items, next (D or RightArrow) and previous (A or LeftArrow) each wrap, so every
        // press alternates key and coin.
        Play("press D");
        Assert.Equal("coin", ChosenItem());
        Play("press RightArrow");
        Assert.Equal("key", ChosenItem());
        Play("press A");
        Assert.Equal("coin", ChosenItem());
        Play("press LeftArrow");
        Assert.Equal("key", ChosenItem());
        Play("press I");
        Assert.False(Inventory.gameObject.activeSelf || Player.stop || Player.InventoryActive);
    }

    [Fact]
    public void PauseMenuMovesTheRedEntryBothWaysAndRunsIt()
    {
        NewGame();
        Play("press Escape");
        Assert.True(Player.stop);
        // The pause entries run Menu, Restart, Quit; Down or S moves down, W or Up moves up, both
        // wrapping.
        Assert.Equal("Menu", RedEntry());
        Play("press DownArrow");
        Assert.Equal("Restart", RedEntry());
        Play("press W");
        Assert.Equal("Menu", RedEntry());
        Play("press UpArrow");
        Assert.Equal("Quit", RedEntry());
        Play("press S");
        Assert.Equal("Menu", RedEntry());
        Play("press Escape");
        Assert.Null(Find("PauseMenu"));
        Assert.False(Player.stop);

        // Escape opens, UpArrow wraps to Quit, E runs it and raises Application.quitting.
        Assert.True(Quits("press Escape", "press UpArrow", "press E", "press Escape"));

        Transform symbols = Find("interactive").transform;
        Assert.NotEqual(0, symbols.childCount);
        // E on the red Menu entry fades out, and after 1 s the prompts under "interactive" are
        // cleared and the menu loads.
        Play("press Escape", "press E");
        Assert.True(Animator("fade").GetBool("fadeIn"));
        Play("wait 1");
        Assert.Equal(0, symbols.childCount);
        Assert.True(Cursor.visible);
        Assert.Equal("menu", Game.Scene);
    }

    [Fact]
    public void DoorsOpenWhenUnlockedAndUnlockOnlyWithTheRightItem()
    {
        NewGame();
        CollectKeyAndCoin();
        // From z = -3, 1.8 s forward is 9 units, back to the front door at z = 6.
        Walk("Vertical", 1.8);
        Play("press I", "press E");
        Assert.True(Player.stop);
        Assert.True(Animator("fade").GetBool("fadeIn"));
        Play("wait 1");
        Assert.Equal("garden", Game.Scene);
        // Two frames after the garden loads, the carried inventory panel is closed and the talk
        // panel hidden.
        Play("wait 0.04");
        Assert.False(Inventory.gameObject.activeSelf);
        Assert.Null(Talk);

        Walk("Vertical", -0.6);
        Play("press E");
        Assert.Equal("it's locked", Talk);
        // D chooses the coin, which this door rejects; A goes back to the key, which unlocks it
        // and is removed, leaving only the coin.
        Play("press I", "press D", "press E");
        Assert.Equal("tha's not right", Talk);
        Play("press A", "press E");
        Assert.Equal("I unlocked it... yay", Talk);
        Assert.Equal("coinIcon(Clone)", Inventory.GetChild(0).name);
        Assert.Equal(1, Inventory.childCount);
        // The unlock line hides after 2 s.
        Play("wait 2");
        Assert.Null(Talk);
        Play("press E", "wait 1.1");
        Assert.Equal("house", Game.Scene);
        // The garden door leads back to the house start point at (3, 0, -3).
        Assert.Equal("(3.0, 0.0, -3.0)", Position);
    }

    [Fact]
    public void ChestUnlocksWithTheRightItemTurnsOnItsObjectsAndStaysUnlockedAfterAReload()
    {
        NewGame();
        CollectKeyAndCoin();
        // From (0, 0, -3), 3 units right and 6 forward reach the chest's zone.
        Walk("Horizontal", 0.6);
        Walk("Vertical", 1.2);
        Assert.Contains("[sound] rattle", Heard("press E"));
        Assert.Equal("it's locked", Talk);
        Play("press I", "press D", "press E");
        Assert.Equal("tha's not right", Talk);
        Assert.Contains("[sound] creak", Heard("press A", "press E"));
        Assert.Equal("I unlocked it... yay", Talk);
        Assert.NotNull(Find("gem"));
        Assert.Contains("chest", Records);
        Assert.Equal(2, Inventory.childCount);
        Play("press I");
        // Stepping out hides the talk line; coming back, E shows the unlocked line because the
        // chest stays unlocked.
        Walk("Vertical", -0.6);
        Assert.Null(Talk);
        Walk("Vertical", 0.6);
        Play("press E");
        Assert.Equal("I unlocked it... yay", Talk);

        SceneManager.LoadScene("house");
        Play("wait 0.04");
        // The chest reads "chest" in Records on load, so it comes back unlocked with its gem on.
        Assert.False(Find("chest").GetComponent<conditioned>().locked);
        Assert.NotNull(Find("gem"));
    }

    [Fact]
    public void PickupAddsItsItemAndIsGoneForGoodAfterTheAnimation()
    {
        NewGame();
        Walk("Vertical", 0.6);
        Play("press E");
        Assert.Equal("keyIcon(Clone)", Inventory.GetChild(0).name);
        Assert.True(Player.stop);
        Assert.True(Animator("prota").GetBool("pickup"));
        Assert.Contains("key", Records);
        // The desser event removes the key after one frame and ends the pickup pose.
        Play("send prota desser", "wait 0.02");
        Assert.Null(Find("key"));
        Assert.False(Animator("prota").GetBool("pickup"));
        Play("send prota Unstop");
        Assert.False(Player.stop);

        SceneManager.LoadScene("house");
        Play("wait 0.04");
        // "key" in Records keeps it removed after the reload, while the coin, never picked up,
        // returns.
        Assert.Null(Find("key"));
        Assert.NotNull(Find("coin"));
    }

    [Fact]
    public void NoteOpensTheReaderAndASecondEClosesIt()
    {
        NewGame();
        // 3 units left of the start reaches the note.
        Walk("Horizontal", -0.6);
        Assert.Contains("[sound] rustle", Heard("press E"));
        Assert.Equal("The lock in the garden opens to 4 2.", Find("reader").transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("paper", Find("reader").transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.True(Player.stop);
        Play("press E");
        Assert.Null(Find("reader"));
        Assert.False(Player.stop);
    }

    [Fact]
    public void TalkerSaysItsLineOncePerVisitAndLeavingHidesIt()
    {
        NewGame();
        Walk("Horizontal", 0.6);
        Play("press E");
        Assert.Equal("Meow. The chest wants a key.", Talk);
        // Blanking the text shows that a second E in the same visit does not say the line again.
        Find("TalkText").GetComponent<Text>().text = "";
        Play("press E");
        Assert.Equal("", Talk);
        Walk("Horizontal", 0.6);
        Assert.Null(Talk);
        // Leaving and coming back rearms the line.
        Walk("Horizontal", -0.6);
        Play("press E");
        Assert.Equal("Meow. The chest wants a key.", Talk);
    }

    [Fact]
    public void NumberLockSolvedOnlyWithEveryDigitRightOpensForGoodAndStaysSolved()
    {
        OpenLock();
        Assert.True(Player.stop);
        combinationCtrl panel = Find("combination").GetComponent<combinationCtrl>();
        // This leaves the second digit at 1, one short of 2, so the panel stays unsolved.
        Play("press E", "press E", "press E", "press E", "press D", "press E", "wait 0.02");
        Assert.False(panel.solved);
        Play("press E", "wait 0.02");
        Assert.True(panel.solved);
        Assert.Equal(Color.white.ToString(), Find("close").GetComponent<Image>().color.ToString());
        Assert.NotNull(Find("solvedSign"));
        Assert.Contains("combination", Records);
        // Solving points the gate at the menu scene.
        Assert.Equal("menu", Find("gate").GetComponent<DoorTrans>().level);
        // E on the solved panel closes it and swaps the lock's objects: lock light and zone off,
        // open light and cutscene trigger on.
        Play("press E");
        Assert.Null(Find("combination"));
        Assert.False(Player.stop);
        Assert.Null(Find("lockLight"));
        Assert.NotNull(Find("openLight"));
        Assert.Null(Find("lockZone"));
        Assert.NotNull(Find("cutsceneTrigger"));

        SceneManager.LoadScene("garden");
        Play("wait 0.04");
        Assert.NotNull(Find("solvedSign"));
        // "combination" in Records makes the reloaded panel start solved.
        Assert.True(Find("lockCanvas").transform.Find("combination").GetComponent<combinationCtrl>().solved);
    }

    [Fact]
    public void NumberLockChoiceWrapsDigitsWrapAndCloseRearmsTheZone()
    {
        OpenLock();
        // A from the first digit wraps back to close, and D from close wraps forward to the first
        // digit.
        Play("press A");
        Assert.Equal(Color.white.ToString(), Find("close").GetComponent<Image>().color.ToString());
        Play("press D");
        Assert.Equal(Color.white.ToString(), Find("digit1").GetComponent<Image>().color.ToString());
        // Ten presses take the digit through 1 to 9 and wrap it to 0.
        for (int i = 0; i < 10; i++)
        {
            Play("press E");
        }
        Assert.Equal("0", Find("digit1").transform.Find("value").GetComponent<Text>().text);
        // LeftArrow moves to close, and E closes the panel unsolved, leaving the lock light on and
        // the zone able to reopen it.
        Play("press LeftArrow", "press E");
        Assert.Null(Find("combination"));
        Assert.False(Player.stop);
        Assert.NotNull(Find("lockLight"));
        Play("press E");
        Assert.NotNull(Find("combination"));

        // At 25 frames a second, two physics steps a frame, a press still moves the choice once.
        Time.deltaTime = 0.04f;
        Play("press D");
        // Back to 0.02 s, the frame length the other waits are counted in.
        Time.deltaTime = 0.02f;
        Assert.Equal(Color.white.ToString(), Find("digit1").GetComponent<Image>().color.ToString());
    }

    [Fact]
    public void DialogueTriggerShowsItsLine()
    {
        NewGame();
        // From the origin to (-3, 0, -3); entering the trigger alone shows the line, with no E.
        Walk("Horizontal", -0.6);
        Walk("Vertical", -0.6);
        Assert.Equal("A dusty rug.", Talk);
    }

    [Fact]
    public void CutsceneTriggerStartsTheCutsceneWhoseEventsLeadToTheMenu()
    {
        SolveLock();
        Play("press E");
        // The talk panel is shown so the trigger can be seen hiding it.
        Find("MainCanvas").transform.Find("talk").gameObject.SetActive(true);
        // From the lock at (3, 0, 0), 3 units forward enters the cutscene trigger placed on
        // solving.
        Walk("Vertical", 0.6);
        Assert.Null(Talk);
        Assert.True(Animator("cutscene").GetBool("StartCutscene"));
        // Each stopper event flips stop, first on, then off.
        Play("send cutscene stopper");
        Assert.True(Player.stop);
        Play("send cutscene stopper");
        Assert.False(Player.stop);
        Assert.Contains("[sound] fanfare", Heard("send cutscene playSound"));
        Assert.False(Cursor.visible);
        // The scener event loads the menu within one frame and shows the cursor.
        Play("send cutscene scener", "wait 0.02");
        Assert.True(Cursor.visible);
        Assert.Equal("menu", Game.Scene);
    }

    [Fact]
    public void SceneStartLineShowsUntilStopDialogue()
    {
        NewGame();
        // The house's intro line shows on arrival and stays until its stopDialogue event.
        Assert.Equal("Where am I? A key lies ahead, the door is behind it.", Talk);
        Play("send intro stopDialogue");
        Assert.Null(Talk);
    }

    [Fact]
    public void MainMenuDrawsLastDropsACarriedCanvasAndLoadsOrQuits()
    {
        Game.Start();
        Transform canvas = Find("Canvas").transform;
        // The menu is the canvas's last child, so UI drawing puts it on top.
        Assert.Equal("menu", canvas.GetChild(canvas.childCount - 1).name);
        Play("send menu loadAlevel", "wait 0.9");
        Assert.True(Animator("fade").GetBool("fadeIn"));
        Assert.True(Cursor.visible);
        Assert.Equal("menu", Game.Scene);
        Play("wait 0.2");
        Assert.False(Cursor.visible);
        Assert.Equal("house", Game.Scene);

        // Loading the menu drops the MainCanvas carried from the house.
        SceneManager.LoadScene("menu");
        Play("wait 0.04");
        Assert.Null(Find("MainCanvas"));
        // loadAnotherlevel loads the house within one frame, with no fade wait.
        Play("send menu loadAnotherlevel", "wait 0.02");
        Assert.Equal("house", Game.Scene);

        // Start again at the menu so its quit entry can be sent.
        Game.Start();
        Assert.True(Quits("send menu quit"));
    }

    [Fact]
    public void FootstepPlaysOneOfItsClips()
    {
        NewGame();
        // The whole capture must be one footstep line naming step1 or step2.
        Assert.Matches(@"^\[sound\] step[12]\s*$", Heard("send prota sounder"));
    }

    [Fact]
    public void DyingSetsAndResetClearsTheDeathPose()
    {
        NewGame();
        // Dying and DyingReset are sent to the "controller" object and act on the prota animator's
        // dead flag.
        Play("send controller Dying");
        Assert.True(Animator("prota").GetBool("dead"));
        Play("send controller DyingReset");
        Assert.False(Animator("prota").GetBool("dead"));
    }

    [Fact]
    public void MainCanvasWithInventoryAndRecordsSurvivesASceneLoad()
    {
        NewGame();
        Walk("Vertical", 0.6);
        PickUp();
        // Kept so that Assert.Same after the door shows the same canvas object came along into the
        // garden.
        GameObject canvas = Find("MainCanvas");
        Walk("Vertical", 0.6);
        Play("press E", "wait 1.1");
        Assert.Equal("garden", Game.Scene);
        Assert.Same(canvas, Find("MainCanvas"));
        Assert.Equal("keyIcon(Clone)", Inventory.GetChild(0).name);
        Assert.Contains("key", Records);
    }
}
