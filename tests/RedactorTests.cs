/*
 * Drives the Redactor scene, a level editor, through the host: switching between editing and play,
 * opening the top and bottom panels, filling toolbar cells, placing, selecting, dragging, turning
 * and deleting objects, and saving the level. PlaceBox opens the editor and places id 0, so most
 * tests start from one box at (20, 0). Placed objects are found by their clone names. Save's
 * output is read back from LVL.xml in the test's own data folder, and a fresh load places it
 * again. The last test closes the editor and plays a round on the built level.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RedactorTests : Play
{
    /// <summary>
    /// Mass holds the item id in each toolbar cell, with -1 marking an empty cell.
    /// </summary>
    static RedactorPanelCells Toolbar => Get<RedactorPanelCells>("Cells");
    /// <summary>
    /// Null when no clone of that name exists.
    /// </summary>
    static Transform Placed(string name) => Host.Find(name + "(Clone)")?.transform;

    /// <summary>The editor open with a box placed at the editor camera's centre (20, 0).</summary>
    void PlaceBox()
    {
        host.Load("Redactor");
        Run("OpenRedactor", "SetIds 0", "BtnSets0");
    }

    [Fact]
    public void EditorAndGameSwapCamerasAndCanvasesAndTheTutorialCloses()
    {
        host.Load("Redactor");
        Run("OpenRedactor");
        Assert.True(Shown("RedactorCamera") && Shown("RedactorCanvas") && !Shown("GameCamera") && !Shown("GameCanvas"));
        Run("CloseRedactor");
        Assert.True(Shown("GameCamera") && Shown("GameCanvas") && !Shown("RedactorCamera") && !Shown("RedactorCanvas"));
        Run("OpenRedactor", "GoTutor");
        Assert.Equal(1, PlayerPrefs.GetInt("Tutor"));
        Assert.False(Shown("PanelTutorial"));
        Run("RedactorController.GoMenu", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PanelsOpenOneAtATimeWithTheirArrowFlipped()
    {
        host.Load("Redactor");
        Run("OpenRedactor", "OpenCloseTop");
        // An open panel has state 1 and its arrow's y-scale at -1; opening one panel closes the
        // other and flips both arrows.
        Assert.Equal((1, -1f), (Get<Animator>("Top").GetInteger("TopState"), Host.Find("TopUpDown").transform.localScale.y));
        Run("OpenCloseBottom");
        Assert.Equal((0, 1, 1f, -1f), (Get<Animator>("Top").GetInteger("TopState"), Get<Animator>("Bottom").GetInteger("BottomState"),
            Host.Find("TopUpDown").transform.localScale.y, Host.Find("BottomUpDown").transform.localScale.y));
        Run("OpenCloseTop");
        Assert.Equal((1, 0, -1f, 1f), (Get<Animator>("Top").GetInteger("TopState"), Get<Animator>("Bottom").GetInteger("BottomState"),
            Host.Find("TopUpDown").transform.localScale.y, Host.Find("BottomUpDown").transform.localScale.y));
        Run("OpenCloseTop");
        Assert.Equal((0, 1f), (Get<Animator>("Top").GetInteger("TopState"), Host.Find("TopUpDown").transform.localScale.y));
    }

    [Fact]
    public void ToolbarFillsCellsOnceShiftsThemLeftAndPlacesAtTheCameraCentre()
    {
        PlaceBox();
        Assert.Equal(new Vector3(20, 0, 0), Placed("RedBox").position);
        // Id 0 already fills a cell, so the second SetIds 0 adds nothing and ids 1 and 2 take the
        // next cells: 0, 1, 2, -1; BtnSets4 on an empty cell leaves no RedTNT clone.
        Run("SetIds 1", "SetIds 0", "SetIds 2", "BtnSets4");
        Assert.Equal(new[] { 0, 1, 2, -1 }, Toolbar.Mass[..4]);
        Assert.Equal("RedTNT", Get<Image>("Cell1").sprite.name);
        Assert.Null(Placed("RedTNT"));

        // With the bottom panel open, BtnSets1 removes id 1 instead of placing it, and the later
        // cells shift left: 0, 2, -1.
        Run("OpenCloseBottom", "BtnSets1");
        Assert.Equal(new[] { 0, 2, -1 }, Toolbar.Mass[..3]);
        Assert.Equal("RedTurel", Get<Image>("Cell1").sprite.name);
        Assert.Null(Get<Image>("Cell2").sprite);
        Assert.Null(Placed("RedTurel"));
    }

    [Fact]
    public void ClickSelectsDragMovesAndTheAngleTurns()
    {
        PlaceBox();
        Run("click 20 0");
        Assert.True(Shown("RedactorMy"));
        // Two PlusAngle steps give 60°, so each turns 30°; MinusAngle takes one back.
        Run("drag 20 0 23 1", "PlusAngle", "PlusAngle");
        Assert.Equal((23f, 1f, 60f), (Placed("RedBox").position.x, Placed("RedBox").position.y, Placed("RedBox").eulerAngles.z));
        Run("MinusAngle");
        Assert.Equal(30f, Placed("RedBox").eulerAngles.z);

        // A click on empty ground deselects, so DeleteObj asks nothing; with the bottom panel
        // open, a drag no longer moves the box.
        Run("click 30 5");
        Assert.False(Shown("RedactorMy"));
        Run("DeleteObj");
        Assert.False(Shown("PanelDelOne"));
        Run("OpenCloseBottom", "drag 23 1 26 3");
        Assert.Equal(23f, Placed("RedBox").position.x);
    }

    [Fact]
    public void DeleteAsksAndRemovesOnlyOnYes()
    {
        PlaceBox();
        // The TNT is moved off the box's spot at (20, 0), so the click there selects the box.
        Run("SetIds 1", "BtnSets1", "move RedTNT(Clone) 25 0", "click 20 0", "DeleteObj");
        Assert.True(Shown("PanelDelOne"));
        Assert.Equal("RedBox", Get<Image>("ImgObj").sprite.name);
        Run("NoDeleteObj", "click 20 0", "DeleteObj", "YesDeleteObj");
        Assert.Null(Placed("RedBox"));
        Assert.False(Shown("PanelDelOne"));

        Run("DeleteAllObj", "NoDeleteAllObj");
        Assert.NotNull(Placed("RedTNT"));
        Run("DeleteAllObj");
        Assert.True(Shown("PanelDelAll"));
        Run("YesDeleteAllObj");
        Assert.Null(Placed("RedTNT"));
    }

    [Fact]
    public void SaveWritesTheLevelAndTheNextStartPlacesItAgain()
    {
        host.Load("Redactor");
        Assert.Null(Placed("RedBox"));
        PlaceBox();
        Run("click 20 0", "drag 20 0 22.5 -1", "PlusAngle", "Save");
        // Save writes each placed object as an instance element with its position and Euler
        // angles, in LVL.xml under persistentDataPath.
        Assert.Contains("<instance xP=\"22.5\" yP=\"-1\" zP=\"0\" xR=\"0\" yR=\"0\" zR=\"30\">RedBox</instance>",
            File.ReadAllText(Path.Combine(Application.persistentDataPath, "LVL.xml")));
        host.Load("Redactor");
        Assert.Equal((22.5f, -1f, 30f), (Placed("RedBox").position.x, Placed("RedBox").position.y, Placed("RedBox").eulerAngles.z));
    }

    [Fact]
    public void TheBuiltLevelPlaysAndPaysAFlatFifty()
    {
        // Slowmo 1 keeps slow motion off, as the LevelTests constructor does for its rounds.
        PlayerPrefs.SetInt("Slowmo", 1);
        PlaceBox();
        // Placed objects stay static while editing and turn dynamic once the round starts.
        Assert.Equal(RigidbodyType2D.Static, Placed("RedBox").GetComponent<Rigidbody2D>().bodyType);
        Run("CloseRedactor", "StartGame", "hit Head 12", "StopGame");
        Assert.Equal(RigidbodyType2D.Dynamic, Placed("RedBox").GetComponent<Rigidbody2D>().bodyType);
        // The built level pays 50 coins for the round and keeps its best, 172, under
        // BestScoreRedactor rather than a LVL key.
        Assert.Equal(("1", "50"), (Text("PerelomText"), Text("MoneyWin")));
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
        Assert.Equal(172, PlayerPrefs.GetInt("BestScoreRedactor"));
    }
}
