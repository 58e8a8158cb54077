using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PartsTests {
    public PartsTests () {
        // xUnit makes a new instance for each test, so every test starts with an empty world and
        // no coroutines.
        Engine.Reset ();
    }

    /// <summary>
    /// Extra types go to the GameObject constructor, so passing typeof (RectTransform) makes the
    /// child's transform a RectTransform before T is added.
    /// </summary>
    static T Child<T> (string name, Component parent, params System.Type[] more) where T : Component {
        T child = new GameObject (name, more).AddComponent<T> ();
        child.transform.parent = parent.transform;
        return child;
    }

    [Fact]
    public void UpdateTypeSetsSpritesWalkableAndOverlay () {
        GroundController tile = new GameObject ("Tile").AddComponent<GroundController> ();
        SpriteRenderer overlay = Child<SpriteRenderer> ("Overlay", tile), ground = Child<SpriteRenderer> ("Ground", tile), bonus = Child<SpriteRenderer> ("Bonus", tile);
        tile.ground2 = new Sprite ();
        tile.key = new Sprite ();
        tile.currentGroundType = GroundController.GroundType.Ground2;
        tile.currentBonusType = GroundController.BonusType.key;
        tile.currentNonVisibilityType = GroundController.NonVisibilityType.Per75;
        // Awake already ran inside AddComponent because no scene was loading; this frame runs the
        // tile's Start, which the checks below depend on.
        Engine.Frame (Host.frameTime);
        Assert.Same (tile.ground2, ground.sprite);
        Assert.Same (tile.key, bonus.sprite);
        Assert.False (tile.isWalkable);
        Assert.Equal (0.75f, overlay.color.a);

        tile.currentGroundType = GroundController.GroundType.Clear;
        tile.currentBonusType = GroundController.BonusType.NoBonus;
        tile.currentNonVisibilityType = GroundController.NonVisibilityType.Per0;
        // Called directly with no frame, to show that UpdateType alone resets the sprites,
        // walkability and overlay alpha.
        tile.UpdateType ();
        Assert.Null (ground.sprite);
        Assert.Null (bonus.sprite);
        Assert.True (tile.isWalkable);
        Assert.Equal (0f, overlay.color.a);
    }

    [Fact]
    public void CameraMovesOnlyTowardTargetsInBounds () {
        CameraMovement camera = new GameObject ("Camera").AddComponent<CameraMovement> ();
        camera.transform.position = new Vector3 (12, 7);
        camera.targetPos = new Vector3 (13, 8);
        camera.isMoving = true;
        // Sixty frames are enough for the camera to cover the step of one unit on each axis and
        // stop moving.
        Host.Run (2);
        Assert.Equal (new Vector3 (13, 8), camera.transform.position);
        Assert.False (camera.isMoving);

        camera.targetPos = new Vector3 (28, 8);
        camera.isMoving = true;
        // After thirty frames the camera still sits at (13, 8), so the test expects no move toward
        // this far target.
        Host.Run (1);
        Assert.Equal (new Vector3 (13, 8), camera.transform.position);
    }

    [Fact]
    public void DialogWaitsForAButtonAndNamesIt () {
        Canvas canvas = new GameObject ("Dialog").AddComponent<Canvas> ();
        Dialog dialog = canvas.gameObject.AddComponent<Dialog> ();
        dialog.message = Child<Text> ("Message", dialog);
        dialog.buttons = new[] { Child<Button> ("Yes", dialog), Child<Button> ("No", dialog) };
        Text yesLabel = Child<Text> ("Label", dialog.buttons[0]);
        Child<Text> ("Label", dialog.buttons[1]);
        Engine.Frame (Host.frameTime);

        // StartCoroutine runs the routine up to its first yield at once, so the texts are already
        // set when the next line checks them.
        dialog.StartCoroutine (dialog.Activate ("Dig here?", "Sure", ""));
        Assert.Equal ("Dig here?", dialog.message.text);
        Assert.Equal ("Sure", yesLabel.text);
        // An empty second label leaves the No button inactive.
        Assert.False (dialog.buttons[1].gameObject.activeSelf);
        Host.Run (1);
        Assert.True (canvas.enabled);
        Assert.Null (dialog.action);

        dialog.PressButton (dialog.buttons[0]);
        // One frame lets the waiting coroutine resume, record the pressed button's name and turn
        // the canvas off.
        Engine.Frame (Host.frameTime);
        Assert.False (canvas.enabled);
        Assert.Equal ("Yes", dialog.action);
    }

    /// <summary>
    /// The viewport spans x 0 to 100 and y -20 to 0, because its pivot is the top left corner at
    /// the origin; the content starts with zero width on the viewport's right edge at x 100.
    /// </summary>
    static T Viewport<T> () where T : Marquee {
        RectTransform viewport = new GameObject ("Viewport", typeof (RectTransform)).GetComponent<RectTransform> ();
        viewport.size = new Vector2 (100, 20);
        viewport.pivot = new Vector2 (0, 1);
        Text content = Child<Text> ("Content", viewport, typeof (RectTransform));
        content.rectTransform.position = new Vector3 (100, 0);
        content.rectTransform.size = new Vector2 (0, 20);
        content.rectTransform.pivot = new Vector2 (0, 1);
        T marquee = viewport.gameObject.AddComponent<T> ();
        Engine.Frame (Host.frameTime);
        return marquee;
    }

    [Fact]
    public void MarqueeScrollsRepeatsPlusOneTimes () {
        Marquee marquee = Viewport<Marquee> ();
        marquee.repeats = 2;
        Transform content = marquee.GetComponentInChildren<Text> ().transform;
        marquee.Show ("Coins!");
        int passes = 0;
        // A pass is counted when the content jumps back to the right, and six hundred frames
        // (twenty seconds) cap the loop; a repeats value of 2 must give 3 passes.
        for (int i = 0; i < 600 && marquee.Showing (); i++) {
            float x = content.position.x;
            Engine.Frame (Host.frameTime);
            if (content.position.x > x)
                passes++;
        }
        Assert.False (marquee.Showing ());
        Assert.Equal (3, passes);

        // An empty message must not still be showing a second later.
        marquee.Show ("");
        Host.Run (1);
        Assert.False (marquee.Showing ());
    }

    [Fact]
    public void MarqueeHideCutsALongRunShort () {
        Marquee marquee = Viewport<Marquee> ();
        marquee.repeats = 100;
        marquee.Show ("Coins!");
        Host.Run (1);
        Assert.True (marquee.Showing ());
        // Hide runs as a coroutine and must end the showing within two seconds, long before a
        // hundred repeats could finish.
        marquee.StartCoroutine (marquee.Hide ());
        Host.Run (2);
        Assert.False (marquee.Showing ());
    }

    [Fact]
    public void TickertapeShowsLinesOfItsFeeds () {
        Tickertape tape = Viewport<Tickertape> ();
        Text content = tape.GetComponentInChildren<Text> ();
        tape.Pick ("Headlines");
        Engine.Frame (Host.frameTime);
        Assert.Contains (content.text, new[] { "Gold found at the dig site", "Rain today" });

        tape.addFeed ("Mine", new RandomPick (new[] { "Only news" }));
        tape.Pick ("Mine");
        // With a single line in the feed, every pick over five seconds gives that line.
        Host.Run (5);
        Assert.Equal ("Only news", content.text);

        // The lowercase name differs from the Headlines feed, and after ten seconds the test
        // expects nothing showing.
        tape.Pick ("headlines");
        Host.Run (10);
        Assert.False (tape.Showing ());
    }

    [Fact]
    public void TopScoresKeepTheHighestAndSurviveInANewInstance () {
        // Stored prefs are cleared so that OnEnable in CreateInstance finds nothing and the list
        // starts empty.
        PlayerPrefs.DeleteAll ();
        LocalTopScores scores = ScriptableObject.CreateInstance<LocalTopScores> ();
        // Six scores in a five-slot table: 35 arrives when the list holds 50, 40, 30, 20 and 10,
        // so it takes a place and pushes 10 out.
        foreach (int score in new[] { 10, 50, 30, 20, 40, 35 })
            Assert.True (scores.UpdateWith (score));
        Assert.Equal (new[] { 50, 40, 35, 30, 20 }, scores.list);
        Assert.False (scores.UpdateWith (15));
        // 15 falls below the lowest score, 20, and 40 ties a score already present, so neither
        // enters and both calls return false.
        Assert.False (scores.UpdateWith (40));

        // The second instance can only match the first through the prefs its OnEnable reads, so
        // UpdateWith must have saved the list.
        LocalTopScores again = ScriptableObject.CreateInstance<LocalTopScores> ();
        Assert.Equal (scores.list, again.list);
        GameObject[] slots = Enumerable.Range (0, 5).Select (i => new GameObject ("Score").AddComponent<TextMesh> ().gameObject).ToArray ();
        again.Display (slots);
        Assert.Equal (new[] { "50", "40", "35", "30", "20" }, slots.Select (s => s.GetComponent<TextMesh> ().text));

        again.Clear ();
        // After Clear, a fresh instance loads five zeros from the saved prefs.
        Assert.Equal (new int[5], ScriptableObject.CreateInstance<LocalTopScores> ().list);

        // Unity enables a saved asset after filling its fields.
        PlayerPrefs.DeleteAll ();
        // An instance made with new runs no OnEnable until the test calls it; since the prefs are
        // empty, the list set here must survive that call.
        LocalTopScores loaded = new LocalTopScores { list = new[] { 50, 40, 30, 20, 10 } };
        loaded.OnEnable ();
        // 45 lands between 50 and 40 and pushes the lowest score, 10, out.
        Assert.True (loaded.UpdateWith (45));
        Assert.Equal (new[] { 50, 45, 40, 30, 20 }, loaded.list);
    }

    [Fact]
    public void RandomPickPicksEachOfItsSelectionsOnly () {
        Pick pick = new RandomPick (new[] { "a", "b" });
        string[] picked = Enumerable.Range (0, 100).Select (i => pick.Pick ()).Distinct ().OrderBy (s => s).ToArray ();
        Assert.Equal (new[] { "a", "b" }, picked);
    }

    [Fact]
    public void SetScaleToUnitSetsTheScale () {
        AlphaSprites sprites = new GameObject ("Sprites").AddComponent<AlphaSprites> ();
        sprites.SetScaleToUnit (new Vector2 (2, 3));
        // SetScaleToUnit must copy the vector's x and y into localScale and set z to 0.
        Assert.Equal (new Vector3 (2, 3, 0), sprites.transform.localScale);
    }
}
