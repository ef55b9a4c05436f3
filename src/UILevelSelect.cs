/*
 * Builds the level-selection grid for one map. HandleEvent sets MapId, and Show fetches the
 * GameModel and calls LoadingLevel. LoadingLevel instantiates one button per level in the chosen
 * block, binds each to its lock state and stars from Saver, and parents it under grid. The button
 * for the next level pulses and starts play through PlayGame. Hide destroys the built buttons
 * before deactivating, so every Show rebuilds the grid from current progress.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UILevelSelect : View
{
    /// <summary>
    /// Prefab for one level button; it needs a LevelPreUI component, and the highlighted copy also
    /// needs a Button.
    /// </summary>
    public GameObject LevelPre;
    public Transform[] LvItems;
    public Transform grid;
    /// <summary>
    /// Fetched in Show before LoadingLevel, which reads its LevelProgress to pick the highlighted
    /// button.
    /// </summary>
    private GameModel m_GameModel;
    /// <summary>
    /// Map whose levels LoadingLevel builds; HandleEvent sets it before calling Show.
    /// </summary>
    private int MapId;
    /// <summary>
    /// Saved progress read at the start of LoadingLevel and used only to pick the block within a
    /// map.
    /// </summary>
    private int levelId;
    public override string Name
    {
        get { return "V_LevelSelect"; }
    }

    public void OnClickBack()
    {
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("button");

        SendEvent("E_UICarSelect");
    }
    /// <summary>
    /// Starts the level after the saved progress, whichever button was clicked; with progress 5 it
    /// sends level index 6.
    /// </summary>
    public void PlayGame()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");

        LevelStartArgs level = new LevelStartArgs();
        level.LevelIndex = Saver.GetLevelProgress() + 1;
        SendEvent("E_StartLevel", level);
    }


    /// <summary>
    /// Chooses which block of levels to build from the map it opens on and level progress. Map 0
    /// has three pages of 18 starting at levels 0, 18 and 36. Map 1 has 18 starting at 54, or 8
    /// starting at 72 once progress reaches 71. Maps 2, 3 and 4 have 12 each, starting at 80, 92
    /// and 104. Any other map builds nothing.
    /// </summary>
    private void LoadingLevel()
    {
        // Every check below treats progress + 1 as the next level id.
        levelId = Saver.GetLevelProgress();
        int MapiD = 0;
        int baseLevel = 0;
        switch (MapId)
        {
            case 0:
                // Progress 16 shows levels 0 to 17 with 17 highlighted. Progress 17 moves to 18 to
                // 35 with 18 highlighted, and progress 35 or more shows 36 to 53.
                if (levelId < 17)
                {
                    baseLevel = 0;
                }
                else if (levelId >= 17 && levelId < 35)
                {
                    baseLevel = 18;
                }
                else
                {
                    baseLevel = 36;
                }
                // A page always builds its full count of buttons, locked or not.
                for (int j = 0; j < 18; j++)
                {
                    MapiD = j + baseLevel;
                    GameObject go = Instantiate<GameObject>(LevelPre);
                    // new LevelPre() resolves to the LevelPre data type, while Instantiate above
                    // uses the prefab field of the same name.
                    LevelPre pre = new LevelPre();
                    pre.LevelID = MapiD;
                    // A level is locked when its id is beyond progress + 1: with progress 5,
                    // levels up to 6 are open and 7 onward are locked.
                    pre.IsLocked = MapiD > Saver.GetLevelProgress() + 1 ? true : false;
                    pre.PassStarNum = Saver.GetPassStar(MapiD);
                    go.GetComponent<LevelPreUI>().DataBind(pre);
                    go.GetComponent<Transform>().SetParent(grid);
                    // SetParent keeps the world transform by default, so local position and scale
                    // are reset to let the grid lay the button out at its own scale.
                    go.GetComponent<Transform>().localPosition = Vector3.zero;
                    go.GetComponent<Transform>().localScale = Vector3.one;
                    // Only the button whose id equals progress + 1 is highlighted; this test reads
                    // GameModel's progress, while the lock test reads Saver.
                    if (MapiD == m_GameModel.LevelProgress + 1)
                    {
#pragma warning disable CS0618
                        // Scales to 1.1 over 0.6 seconds and back, looping without end (-1 loops,
                        // yoyo) until the button is destroyed.
                        go.transform.DOScale(1.1f, 0.6f).SetLoops(-1, LoopType.Yoyo);
#pragma warning restore CS0618
                        // Runtime listeners are replaced by PlayGame; RemoveAllListeners does not
                        // remove persistent listeners set in the Inspector.
                        go.GetComponent<Button>().onClick.RemoveAllListeners();
                        go.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PlayGame();
                        });
                    }
                }
                break;
            case 1:
                // Progress 70 still shows 54 to 71; from progress 71 the last eight, 72 to 79, are
                // shown, with 72 highlighted at progress 71.
                if (levelId < 71)
                {
                    baseLevel = 54;
                    for (int j = 0; j < 18; j++)
                    {
                        MapiD = j + baseLevel;
                        GameObject go = Instantiate<GameObject>(LevelPre);
                        LevelPre pre = new LevelPre();
                        pre.LevelID = MapiD;
                        pre.IsLocked = MapiD > Saver.GetLevelProgress() + 1 ? true : false;
                        pre.PassStarNum = Saver.GetPassStar(MapiD);
                        go.GetComponent<LevelPreUI>().DataBind(pre);
                        go.GetComponent<Transform>().SetParent(grid);
                        go.GetComponent<Transform>().localPosition = Vector3.zero;
                        go.GetComponent<Transform>().localScale = Vector3.one;
                        if (MapiD == m_GameModel.LevelProgress + 1)
                        {
#pragma warning disable CS0618
                            go.transform.DOScale(1.1f, 0.6f).SetLoops(-1, LoopType.Yoyo);
#pragma warning restore CS0618
                            go.GetComponent<Button>().onClick.RemoveAllListeners();
                            go.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                PlayGame();
                            });
                        }
                    }
                }
                else
                {
                    baseLevel = 72;
                    // This block has eight buttons, not 18.
                    for (int j = 0; j < 8; j++)
                    {
                        MapiD = j + baseLevel;
                        GameObject go = Instantiate<GameObject>(LevelPre);
                        LevelPre pre = new LevelPre();
                        pre.LevelID = MapiD;
                        pre.IsLocked = MapiD > Saver.GetLevelProgress() + 1 ? true : false;
                        pre.PassStarNum = Saver.GetPassStar(MapiD);
                        go.GetComponent<LevelPreUI>().DataBind(pre);
                        go.GetComponent<Transform>().SetParent(grid);
                        go.GetComponent<Transform>().localPosition = Vector3.zero;
                        go.GetComponent<Transform>().localScale = Vector3.one;
                        if (MapiD == m_GameModel.LevelProgress + 1)
                        {
#pragma warning disable CS0618
                            go.transform.DOScale(1.1f, 0.6f).SetLoops(-1, LoopType.Yoyo);
#pragma warning restore CS0618
                            go.GetComponent<Button>().onClick.RemoveAllListeners();
                            go.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                PlayGame();
                            });
                        }
                    }
                }

                break;
            case 2:

                // Maps 2 to 4 have a single block each, whatever the progress; below progress 79
                // every map 2 button is locked, since 80 needs progress 79.
                for (int j = 0; j < 12; j++)
                {
                    MapiD = j + 80;
                    GameObject go = Instantiate<GameObject>(LevelPre);
                    LevelPre pre = new LevelPre();
                    pre.LevelID = MapiD;
                    pre.IsLocked = MapiD > Saver.GetLevelProgress() + 1 ? true : false;
                    pre.PassStarNum = Saver.GetPassStar(MapiD);
                    go.GetComponent<LevelPreUI>().DataBind(pre);
                    go.GetComponent<Transform>().SetParent(grid);
                    go.GetComponent<Transform>().localPosition = Vector3.zero;
                    go.GetComponent<Transform>().localScale = Vector3.one;
                    if (MapiD == m_GameModel.LevelProgress + 1)
                    {
#pragma warning disable CS0618
                        go.transform.DOScale(1.1f, 0.6f).SetLoops(-1, LoopType.Yoyo);
#pragma warning restore CS0618
                        go.GetComponent<Button>().onClick.RemoveAllListeners();
                        go.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PlayGame();
                        });
                    }
                }
                break;
            case 3:
                for (int j = 0; j < 12; j++)
                {
                    // Map 3 covers 92 to 103, right after map 2's last level, 91.
                    MapiD = j + 92;
                    GameObject go = Instantiate<GameObject>(LevelPre);
                    LevelPre pre = new LevelPre();
                    pre.LevelID = MapiD;
                    pre.IsLocked = MapiD > Saver.GetLevelProgress() + 1 ? true : false;
                    pre.PassStarNum = Saver.GetPassStar(MapiD);
                    go.GetComponent<LevelPreUI>().DataBind(pre);
                    go.GetComponent<Transform>().SetParent(grid);
                    go.GetComponent<Transform>().localPosition = Vector3.zero;
                    go.GetComponent<Transform>().localScale = Vector3.one;
                    if (MapiD == m_GameModel.LevelProgress + 1)
                    {
#pragma warning disable CS0618
                        go.transform.DOScale(1.1f, 0.6f).SetLoops(-1, LoopType.Yoyo);
#pragma warning restore CS0618
                        go.GetComponent<Button>().onClick.RemoveAllListeners();
                        go.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PlayGame();
                        });
                    }
                }
                break;
            case 4:
                for (int j = 0; j < 12; j++)
                {
                    // Map 4 covers 104 to 115.
                    MapiD = j + 104;
                    GameObject go = Instantiate<GameObject>(LevelPre);
                    LevelPre pre = new LevelPre();
                    pre.LevelID = MapiD;
                    pre.IsLocked = MapiD > Saver.GetLevelProgress() + 1 ? true : false;
                    pre.PassStarNum = Saver.GetPassStar(MapiD);
                    go.GetComponent<LevelPreUI>().DataBind(pre);
                    go.GetComponent<Transform>().SetParent(grid);
                    go.GetComponent<Transform>().localPosition = Vector3.zero;
                    go.GetComponent<Transform>().localScale = Vector3.one;
                    if (MapiD == m_GameModel.LevelProgress + 1)
                    {
#pragma warning disable CS0618
                        go.transform.DOScale(1.1f, 0.6f).SetLoops(-1, LoopType.Yoyo);
#pragma warning restore CS0618
                        go.GetComponent<Button>().onClick.RemoveAllListeners();
                        go.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PlayGame();
                        });
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop and
    /// every built button is reached by index.
    /// </summary>
    private void DestroyLevel()
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Clears the children of every LvItems transform in the same deferred way.
    /// </summary>
    private void DestroyLevelItems()
    {
        for (int i = 0; i < LvItems.Length; i++)
        {
            for (int j = 0; j < LvItems[i].transform.childCount; j++)
            {
                Destroy(LvItems[i].transform.GetChild(j).gameObject);
            }
        }
    }

    #region
    public void Show()
    {
        gameObject.SetActive(true);
        m_GameModel = GetModel<GameModel>();
        LoadingLevel();
    }

    public void Hide()
    {
        // Clearing before deactivating keeps the next Show from adding a second set of buttons to
        // the grid.
        DestroyLevel();
        gameObject.SetActive(false);
    }
    #endregion
    #region
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UILevelSelect");
        AttentionEvents.Add("E_CloseUI");
        AttentionEvents.Add("E_OpenSelectLevel");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UILevelSelect");
        AttentionEvents.Remove("E_CloseUI");
        AttentionEvents.Remove("E_OpenSelectLevel");
    }

    public override void HandleEvent(string eventName, object data)

    {
        switch (eventName)
        {
            case "E_UILevelSelect":
                // A map button sends its map; the other screens open the map of the saved progress.
                MapId = data is int ? (int)data : Saver.GetMapProgress();
                // MapId is set even when this call hides the view; it only takes effect at the
                // next Show.
                if (gameObject.activeSelf)
                    Hide();
                else
                    Show();
                break;
            case "E_CloseUI":
                if (gameObject.activeSelf)
                    Hide();
                break;
            case "E_OpenSelectLevel":
                // If the view is already open, Show is skipped and the grid keeps the map it was
                // built for.
                MapId = Saver.GetMapProgress();
                if (!gameObject.activeSelf)
                    Show();
                break;

        }
    }
    #endregion
}
