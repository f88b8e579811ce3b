/*
 * Drives the game's scripts frame by frame and checks the lobby, scene changes, turns, movement,
 * aiming, charging, firing, the camera and damage popups through what they leave on screen and in
 * the scene. Play boots the menu scene, presses the lobby buttons, starts the match and runs one
 * more frame before fetching the TurnTimer. Input is set between Engine.Step calls, so a held key
 * or axis acts on every frame of the span until it is cleared. Land removes every projectile in
 * one step to end a shot's flight. Tests share static state such as Engine fields and
 * mainMenu.LobyMechChoice, so parallel runs are switched off.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots a fresh menu scene from the example and plays through the game's own scripts,
// feeding input between frames as the Unity player does. Mech1 and Mech2 fire one shot, Mech3 three.
public class GameTests
{
    /// <summary>
    /// Indexed by pick number: choice 0 calls MechChoiceOne and choice 4 calls MechChoiceFive, and
    /// an index outside 0..4 throws.
    /// </summary>
    static readonly string[] buttons = { "MechChoiceOne", "MechChoiceTwo", "MechChoiceThree", "MechChoiceFour", "MechChoiceFive" };

    /// <summary>
    /// Gives the first object FindObjectsOfType reports, or null when there is none.
    /// </summary>
    static T Find<T>() where T : Component
    {
        T[] found = UnityEngine.Object.FindObjectsOfType<T>();
        return found.Length == 0 ? null : found[0];
    }

    /// <summary>
    /// Invokes the button method by reflection on the player-th LobyPlayer; Pick(1, 2) calls
    /// MechChoiceThree on the second one found.
    /// </summary>
    static void Pick(int player, int choice)
    {
        typeof(LobyPlayer).GetMethod(buttons[choice]).Invoke(UnityEngine.Object.FindObjectsOfType<LobyPlayer>()[player], null);
    }

    // The lobby's buttons: a pick for each player, the map, then play; returns the match's turn timer.
    static TurnTimer Play(int map, params int[] picks)
    {
        // Boot gets the pick count so the lobby holds a LobyPlayer for each pick that Pick
        // indexes.
        Scenes.Boot(picks.Length);
        // All lobby calls share one step, so the load that playGame requests takes effect at that
        // step's end.
        Engine.Step(() =>
        {
            for (int i = 0; i < picks.Length; i++)
            {
                Pick(i, picks[i]);
            }
            mainMenu menu = Find<mainMenu>();
            menu.SetMapChoice(map);
            // Runs after the picks; afterwards LobyMechChoice holds them in player order, as the
            // first test asserts.
            menu.CreateLobyPLayerList();
            menu.playGame();
        });
        // The match scene is built at the end of the previous step; this frame runs it once before
        // the TurnTimer is fetched.
        Engine.Step();
        return Find<TurnTimer>();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }

    /// <summary>
    /// After release one more frame runs with the key up, so scripts that act on release, such as
    /// firing on space, see it; Hold("space", 10) spans 11 frames.
    /// </summary>
    static void Hold(string key, int frames)
    {
        Input.SetKey(key, true);
        Frames(frames);
        Input.SetKey(key, false);
        Frames(1);
    }

    /// <summary>
    /// Unlike Hold, no frame runs after the axis returns to 0.
    /// </summary>
    static void Axis(string name, float value, int frames)
    {
        Input.SetAxis(name, value);
        Frames(frames);
        Input.SetAxis(name, 0f);
    }

    /// <summary>
    /// The turn tests expect the turn to pass only some frames after this step.
    /// </summary>
    static void Land()
    {
        Engine.Step(() =>
        {
            foreach (GameObject shot in Shots())
            {
                UnityEngine.Object.Destroy(shot);
            }
        });
    }

    static GameObject[] Shots() { return GameObject.FindGameObjectsWithTag("Projectile"); }
    /// <summary>
    /// The tests read a shown turn arrow as that mech having the turn.
    /// </summary>
    static bool Arrow(GameObject mech) { return mech.GetComponent<Chartter2dController>().turnArrow.activeSelf; }
    /// <summary>
    /// Rotates the local +x axis into world space; a 180 degree turn about y gives x = -1, so
    /// false.
    /// </summary>
    static bool FacesRight(Transform t) { return (t.rotation * new Vector3(1f, 0f, 0f)).x > 0f; }
    static ui Screen() { return Find<ui>(); }
    /// <summary>
    /// Parses the on-screen text, so a display holding no number throws.
    /// </summary>
    static float Angle() { return float.Parse(Screen().angleDisplay.text); }
    static float TimeLeft(TurnTimer turns) { return float.Parse(turns.TurnTime.text); }

    /// <summary>
    /// Measures in the x-y plane only, so a camera at another depth still counts as on an object:
    /// (0,0,-10) to (3,4,0) gives 5.
    /// </summary>
    static float Distance(Vector3 a, Vector3 b)
    {
        return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    [Fact]
    public void LobbyPicksAndMenuButtonsMoveBetweenScenes()
    {
        Scenes.Boot(2);
        mainMenu menu = Find<mainMenu>();
        Engine.Step(() =>
        {
            Pick(0, 4);
            Pick(1, 1);
            menu.CreateLobyPLayerList();
        });
        // LobyMechChoice is static and outlives scene loads; the match-end test checks it is
        // emptied.
        Assert.Equal(new[] { 4, 1 }, mainMenu.LobyMechChoice);
        Assert.Equal(2, menu.getNumberOfPlayers());
        Engine.Step(() => menu.playGame());
        // The load from playGame has taken effect by the end of that step, so the index reads 1
        // straight away.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Frames(1);
        Engine.Step(() => GameObject.Find("Menu").GetComponent<mainMenu>().exitToMenu());
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find<LobyPlayer>());
        Engine.Step(() => Find<mainMenu>().quitGame());
        // quitGame is seen through Engine.quit.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MatchSpawnsPickedMechsWithPilotsAtSpawnPoints()
    {
        // Map 2; player one picks choice 2 (Mech3), player two choice 0 (Mech1).
        TurnTimer turns = Play(2, 2, 0);
        Assert.NotNull(GameObject.Find("Map2"));
        Assert.Null(GameObject.Find("Map1"));
        Assert.Equal("Mech3(Clone)", turns.playerlist[0].name);
        Assert.Equal("Mech1(Clone)", turns.playerlist[1].name);
        foreach (GameObject mech in turns.playerlist)
        {
            bool onSpawn = false;
            foreach (GameObject point in GameObject.FindGameObjectsWithTag("SpawnPoint"))
            {
                // Each mech must lie within 0.01 of some spawn point, in any order.
                onSpawn = onSpawn || Distance(point.transform.position, mech.transform.position) < 0.01f;
            }
            Assert.True(onSpawn);
        }
        // The turn player moves first, so pilot seats are also checked after motion.
        Axis("Horizontal", 1f, 10);
        Charter[] pilots = UnityEngine.Object.FindObjectsOfType<Charter>();
        Assert.Equal(2, pilots.Length);
        foreach (Charter pilot in pilots)
        {
            // The seat is one unit along the mech's own up axis, so it follows the mech's
            // rotation.
            Vector3 seat = pilot.Mech.transform.TransformPoint(new Vector3(0f, 1f, 0f));
            Assert.True(Distance(seat, pilot.transform.position) < 0.001f);
        }
        Assert.NotNull(Camera.main);
    }

    [Fact]
    public void TimerCountsDownAndPassesTheTurnAtZero()
    {
        TurnTimer turns = Play(1, 0, 1);
        GameObject first = turns.playerlist[0];
        GameObject second = turns.playerlist[1];
        Assert.True(Arrow(first));
        Assert.False(Arrow(second));
        float start = TimeLeft(turns);
        // 50 frames take one second off the shown time, so a frame is 0.02 s here.
        Frames(50);
        Assert.Equal(start - 1f, TimeLeft(turns), 2);
        // 1000 frames are 20 s, enough to run out the turn; the range allows for the frames run
        // after the switch.
        Frames(1000);
        Assert.False(Arrow(first));
        Assert.True(Arrow(second));
        Assert.InRange(TimeLeft(turns), 18f, 20f);
        // The last-shot displays now show the new player's values, which are zero before it has
        // fired.
        Assert.Equal("0", Screen().lastAngleDisplay.text);
        Assert.Equal(0f, Screen().Lastshotslider.value);
    }

    [Fact]
    public void F8HandsTheTurnOnWithAFullTurnsTime()
    {
        TurnTimer turns = Play(1, 0, 1);
        // 4 s are spent first, yet the next turn starts near a full 20 s rather than the 16 s
        // left.
        Frames(200);
        Hold("f8", 1);
        Assert.False(Arrow(turns.playerlist[0]));
        Assert.True(Arrow(turns.playerlist[1]));
        Assert.InRange(TimeLeft(turns), 19.9f, 20f);
    }

    [Fact]
    public void OnlyTheTurnPlayerMovesAndTurningMirrorsMechAndPilot()
    {
        TurnTimer turns = Play(1, 0, 1);
        GameObject first = turns.playerlist[0];
        GameObject second = turns.playerlist[1];
        float firstX = first.transform.position.x;
        float secondX = second.transform.position.x;
        // 50 frames at full axis move 3 units: 0.06 per frame, or 3 per second.
        Axis("Horizontal", 1f, 50);
        Assert.Equal(firstX + 3f, first.transform.position.x, 3);
        Assert.Equal(secondX, second.transform.position.x);
        Axis("Horizontal", -1f, 1);
        Frames(1);
        Assert.False(FacesRight(first.transform));
        Assert.True(first.GetComponent<PowerBar>().firepoint.position.x < first.transform.position.x);
        Assert.True(FacesRight(second.transform));
        foreach (Charter pilot in UnityEngine.Object.FindObjectsOfType<Charter>())
        {
            // Only the first mech's pilot is mirrored with it.
            Assert.Equal(pilot.Mech == first, !FacesRight(pilot.transform));
        }
    }

    [Fact]
    public void VerticalTurnsTheAimOfTheTurnPlayerOnly()
    {
        TurnTimer turns = Play(1, 0, 1);
        Axis("Vertical", 1f, 10);
        // About 1 degree per frame: 10 frames up reach about 10, then 30 frames down end near -20.
        Assert.InRange(Angle(), 8f, 11f);
        Axis("Vertical", -1f, 30);
        Assert.InRange(Angle(), -21f, -18f);
        Assert.Equal(0f, turns.playerlist[1].GetComponent<firePoint>().getFireAngle(), 3);
    }

    [Fact]
    public void ReleasedChargeFiresAlongTheAimAndPassesTheTurnAfterLanding()
    {
        TurnTimer turns = Play(1, 0, 1);
        GameObject first = turns.playerlist[0];
        Axis("Vertical", 1f, 20);
        Input.SetKey("space", true);
        Frames(100);
        float power = Screen().slider.value;
        // 100 frames of charging give about 200, so power rises about 2 per frame.
        Assert.InRange(power, 196f, 201f);
        Input.SetKey("space", false);
        Frames(2);
        GameObject[] shots = Shots();
        Assert.Single(shots);
        Assert.Equal(power, Screen().Lastshotslider.value);
        Assert.Equal(0f, Screen().slider.value);
        Assert.False(Arrow(first));
        float angle = float.Parse(Screen().lastAngleDisplay.text);
        Assert.InRange(angle, 18f, 21f);
        Vector2 v = shots[0].GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(angle, Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg, 2);
        // Speed grows with the square of power plus 10; for power 200 and a 0.02 s step: 210 × 210
        // × 500 / 20000 × 0.02 = 22.05.
        float expected = (power + 10f) * (power + 10f) * 500f / 20000f * Time.deltaTime;
        Assert.Equal(1f, (float)Math.Sqrt(v.x * v.x + v.y * v.y) / expected, 3);
        // While the shot flies the turn stays put; after Land it passes between 30 and 60 frames
        // later.
        Frames(100);
        Assert.False(Arrow(turns.playerlist[1]));
        Land();
        Frames(30);
        Assert.False(Arrow(turns.playerlist[1]));
        Frames(30);
        Assert.True(Arrow(turns.playerlist[1]));
    }

    [Fact]
    public void ShotChoiceTwoFiresShotTwo()
    {
        TurnTimer turns = Play(1, 0, 1);
        Engine.Step(() => turns.SetShotChoice(2));
        Hold("space", 10);
        Assert.Equal("shot2(Clone)", Shots()[0].name);
    }

    [Fact]
    public void CameraFollowsTheShotThenThePlayerAndDragsTheView()
    {
        TurnTimer turns = Play(1, 0, 1);
        Hold("space", 10);
        Frames(5);
        // The camera centres on the flying shot.
        Assert.True(Distance(Shots()[0].transform.position, Camera.main.transform.position) < 0.001f);
        Land();
        Frames(60);
        float before = Distance(turns.playerlist[1].transform.position, Camera.main.transform.position);
        Frames(20);
        // It then closes in on the next player over several frames rather than jumping.
        Assert.True(Distance(turns.playerlist[1].transform.position, Camera.main.transform.position) < before);

        // While the right button is held, the world point grabbed under the cursor stays under it
        // as the mouse moves, so the view is dragged.
        Input.SetMouseButton(1, true);
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        Frames(1);
        Vector3 grabbed = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Input.mousePosition = new Vector3(250f, 200f, 0f);
        Frames(3);
        Assert.True(Distance(grabbed, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.001f);
        Input.SetMouseButton(1, false);
    }

    [Fact]
    public void DestroyedMechTakesItsPilotAndTheLastPlayerEndsTheMatch()
    {
        TurnTimer turns = Play(1, 0, 1);
        GameObject second = turns.playerlist[1];
        Engine.Step(() => UnityEngine.Object.Destroy(second));
        Frames(1);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Charter>());
        // With one mech left, passing the turn ends the match: the menu scene returns and the
        // lobby choices and count are cleared.
        Hold("f8", 1);
        Frames(2);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(mainMenu.LobyMechChoice);
        Assert.Equal(0, mainMenu.numberOfPlayers);
    }

    [Fact]
    public void AntiToppleAcceleratesTheMechTowardsItsDownPoint()
    {
        TurnTimer turns = Play(1, 0, 1);
        Transform mech = turns.playerlist[1].transform;
        Vector3 a = mech.position;
        // c - 2b + a cancels the start position and velocity, leaving only the acceleration times
        // the square of 2 s (100 frames of 0.02 s).
        Frames(100);
        Vector3 b = mech.position;
        Frames(100);
        Vector3 c = mech.position;
        // Force 3 squared on a mass of 1000, over 100 steps of 0.02 s.
        Assert.Equal(-9f / 1000f * 0.0004f * 10000f, c.y - 2f * b.y + a.y, 4);
        // The pull is straight down, with no sideways drift.
        Assert.Equal(a.x, c.x, 4);
    }

    [Fact]
    public void DamagePopupShowsAboveThePlayerForTwoSeconds()
    {
        TurnTimer turns = Play(1, 0, 1);
        Transform mech = turns.playerlist[0].transform;
        // Asks the scene's popup maker for a 30 damage number at the first mech.
        Engine.Step(() => Scenes.popup.create(30f, mech));
        TextMeshPro popup = Find<TextMeshPro>();
        Assert.Equal("30", popup.text);
        Assert.Equal(mech.position.x, popup.transform.position.x, 3);
        Assert.Equal(mech.position.y + 2f, popup.transform.position.y, 2);
        // Still shown at 1.9 s, gone by 2.1 s.
        Frames(95);
        Assert.NotNull(Find<TextMeshPro>());
        Frames(10);
        Assert.Null(Find<TextMeshPro>());
    }

    [Theory]
    [InlineData(1, "Map1", "Map2")]
    [InlineData(2, "Map2", "Map1")]
    [InlineData(5, "Map1", "Map2")]
    public void MapChoiceTwoIsMap2AndAnyOtherMap1(int choice, string shown, string hidden)
    {
        // Any choice but 2, even 5 beyond the five lobby buttons, shows Map1.
        Play(choice, 0, 1);
        Assert.NotNull(GameObject.Find(shown));
        Assert.Null(GameObject.Find(hidden));
    }

    [Fact]
    public void TurnWrapsToTheFirstPlayerWithItsOwnLastShot()
    {
        TurnTimer turns = Play(1, 0, 1);
        Axis("Vertical", 1f, 15);
        Hold("space", 50);
        string angle = Screen().lastAngleDisplay.text;
        float power = Screen().Lastshotslider.value;
        Land();
        Frames(60);
        Assert.True(Arrow(turns.playerlist[1]));
        // The second player's own last shot is shown, zero since it has not fired.
        Assert.Equal(0f, Screen().Lastshotslider.value);
        Frames(1000);
        Assert.True(Arrow(turns.playerlist[0]));
        // When the turn wraps back, the first player's own last angle and power return.
        Assert.Equal(angle, Screen().lastAngleDisplay.text);
        Assert.Equal(power, Screen().Lastshotslider.value);
    }

    [Fact]
    public void TimeoutWaitsWhileAProjectileIsInTheAir()
    {
        TurnTimer turns = Play(1, 0, 1);
        // 18 s pass, so the shot is fired near the time limit; the turn outlasts 20 s until Land,
        // then passes within 3 frames.
        Frames(900);
        Hold("space", 10);
        Frames(150);
        Assert.False(Arrow(turns.playerlist[1]));
        Land();
        Frames(3);
        Assert.True(Arrow(turns.playerlist[1]));
    }

    [Fact]
    public void FullPowerFiresAllShotsWhileHeldAndASecondChargeIsRefused()
    {
        // The first player has Mech3, which fires three shots.
        Play(1, 2, 0);
        Input.SetKey("space", true);
        // About 2 per frame reaches full power 1000 within 502 frames, and all three shots leave
        // while space is still held.
        Frames(502);
        Assert.Equal(3, Shots().Length);
        Assert.Equal(1000f, Screen().Lastshotslider.value);
        Input.SetKey("space", false);
        Frames(1);
        Hold("space", 50);
        // A second charge in the same turn leaves the slider at 0 and fires nothing.
        Assert.Equal(0f, Screen().slider.value);
        Assert.Equal(3, Shots().Length);
    }

    [Fact]
    public void AimStops45DegreesEitherSideFacingRightAndLeft()
    {
        Play(1, 0, 1);
        // 80 frames up would give about 80 degrees; the aim stops at 45, and facing left the
        // limits become 135 and -135 measured from +x.
        Axis("Vertical", 1f, 80);
        Assert.InRange(Angle(), 44.5f, 46.5f);
        Axis("Vertical", -1f, 150);
        Assert.InRange(Angle(), -46.5f, -44.5f);
        Axis("Horizontal", -1f, 1);
        Axis("Vertical", 1f, 150);
        Assert.InRange(Angle(), 133.5f, 135.5f);
        Axis("Vertical", -1f, 150);
        Assert.InRange(Angle(), -136.5f, -133.5f);
    }

    [Fact]
    public void ShotChoiceOfAnotherValueKeepsTheLastProjectile()
    {
        TurnTimer turns = Play(1, 0, 1);
        Engine.Step(() => turns.SetShotChoice(3));
        Hold("space", 10);
        Assert.Equal("ShotSuper(Clone)", Shots()[0].name);
        Land();
        Frames(60);
        Hold("f8", 1);
        // 7 is no known shot choice, so the projectile of the previous choice is fired.
        Engine.Step(() => turns.SetShotChoice(7));
        Hold("space", 10);
        Assert.Equal("ShotSuper(Clone)", Shots()[0].name);
    }

    [Fact]
    public void DestroyedPlayerIsSkippedWhenTheTurnComesToIt()
    {
        // Three players; removing the middle one makes a passed turn go from the first straight to
        // the third.
        TurnTimer turns = Play(1, 0, 1, 2);
        GameObject first = turns.playerlist[0];
        GameObject third = turns.playerlist[2];
        Engine.Step(() => UnityEngine.Object.Destroy(turns.playerlist[1]));
        Hold("f8", 1);
        Frames(2);
        Assert.False(Arrow(first));
        Assert.True(Arrow(third));
    }
}
