/*
 * Holds the player's state across levels: gold, counted play time, the play flag, the highest
 * level won and the map band it falls in, and the index of the level being played. Initialize
 * loads saved progress through Saver, derives the map band and applies the saved sound switches.
 * StartLevel picks the level to play. EndLevel records a win, writes the next screen under
 * BackScene in PlayerPrefs and clears the play flag. Progress uses -1 for nothing won, and
 * ClearProgress returns both memory and storage to that state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameModel : Model
{
    #region Field

    private int         m_gold;
    private bool        m_IsPlaying;
    private int         m_gameTime;

    private List<Level> m_Levels        = new List<Level>();
    /// <summary>
    /// Index of the highest level won, or -1 when none; among these methods only EndLevel raises
    /// it, and only when a win beats it.
    /// </summary>
    private int         m_LevelProgress = -1;
    private int         m_PlayLevelIndex = -1;
    private int         m_MapProgress = -1;
    private int         m_PlayMapIndex = -1;
    
    #endregion

    #region Properties

    public override string Name
    {
        get { return "M_GameModel"; }
    }

    public int Gold
    {
        get { return m_gold; }
        set
        {
            m_gold = value;
        }
    }

    public int GameTime
    {
        get { return m_gameTime; }
        set
        {
            m_gameTime = value;
        }
    }

    public int LevelCount
    {
        get { return m_Levels.Count; }
    }

    public int MapCount
    {
        get { return 5; }
    }

    public int LevelProgress
    {
        get { return m_LevelProgress; }
    }

    public int MapProgress
    {
        get { return m_MapProgress; }
    }

    public int PlayLevelIndex
    {
        get {
            return m_PlayLevelIndex;
        }
    }

    public int PlayMapIndex
    {
        get
        {
            return m_PlayMapIndex;
        }
    }

    public bool IsPlaying
    {
        get { return m_IsPlaying; }
        set
        {
            m_IsPlaying = value;
        }
    }

    public bool IsGamePassed
    {
        // Compares the highest won index with the last list index; with 10 levels this turns true
        // once progress reaches 9.
        get { return m_LevelProgress >= LevelCount - 1; }
    }

    public List<Level> AllLevels
    {
        get { return m_Levels; }
    }

    public Level PlayLevel
    {
        get 
        {
            // Rejects both the unset value -1 and an index past the end of the list, so reading
            // this before StartLevel throws instead of returning a level.
            if (m_PlayLevelIndex < 0 || m_PlayLevelIndex > m_Levels.Count - 1)
            {
                throw new System.IndexOutOfRangeException("关卡不存在");
            }

            return m_Levels[m_PlayLevelIndex]; 
        }
    }
    #endregion

    #region Public Function

    public void Initialize()
    {
        // The saved index is mapped to a band by fixed thresholds: below 53 is band 0, 53 to 78
        // band 1, 79 to 90 band 2, 91 to 102 band 3, and 103 upward band 4; progress 80 gives band
        // 2, and -1 gives band 0.
        m_LevelProgress = Saver.GetLevelProgress();

        //Map：0-53 1-79 2-91 3-103 4-115
        if (m_LevelProgress < 53)
        { 
            m_MapProgress = 0;
        }
        else if (m_LevelProgress >= 53 && m_LevelProgress < 79)
        {
            m_MapProgress = 1;
        }
        else if (m_LevelProgress >= 79 && m_LevelProgress < 91)
        {
            m_MapProgress = 2;
        }
        else if (m_LevelProgress >= 91 && m_LevelProgress < 103)
        {
            m_MapProgress = 3;
        }
        else
        {
            m_MapProgress = 4;
        }
        Debug.Log("m_LevelProgress  :" + m_LevelProgress);
        Debug.Log("m_MapProgress  :" + m_MapProgress);
        // Only the exact string "true" turns music on; any other returned value mutes it, and the
        // effects switch below drives effect and car volume together.
        if (Saver.GetMusicSwitch() == "true")
        {
			Game.Instance.Sound.MusicVolume = 1f;
        }
        else 
        {
			Game.Instance.Sound.MusicVolume = 0f;
        }

        if (Saver.GetVolumeSwitch() == "true")
        {
			Game.Instance.Sound.EffectVolume = 1f;
            Game.Instance.Sound.CarVolume = 1f;
        }
        else
        {
			Game.Instance.Sound.EffectVolume = 0f;
            Game.Instance.Sound.CarVolume = 0f;
        }
    }

    public void StartLevel(int levelIndex)
    {
        m_PlayLevelIndex = levelIndex;
    }

    IEnumerator TimeStarts()
    {
        yield return new WaitForSeconds(1f);
        m_gameTime++;
    }

    public void EndLevel(bool isSuccess)
    {
        // Progress only moves forward, so replaying a level already cleared changes no progress;
        // the return screen is set on every win.
        if (isSuccess && PlayLevelIndex > LevelProgress)
        {
            m_LevelProgress = PlayLevelIndex;
            if (m_LevelProgress < 53)
            { 
                m_MapProgress = 0;
            }
            else if (m_LevelProgress >= 53 && m_LevelProgress < 79)
            {
                m_MapProgress = 1;
            }
            else if (m_LevelProgress >= 79 && m_LevelProgress < 91)
            {
                m_MapProgress = 2;
            }
            else if (m_LevelProgress >= 91 && m_LevelProgress < 103)
            {
                m_MapProgress = 3;
            }
            else
            {
                m_MapProgress = 4;
            }
            Saver.SetLevelProgress(PlayLevelIndex);
            Saver.SetMapProgress(m_MapProgress);
            // Achievement slots take counts, not indices: if progress was 9, winning level 10
            // stores 11 in slot 0 and band 0 stores 1 in slot 2.
            Saver.SetAchieveProgress(0, m_LevelProgress + 1);
            Saver.SetAchieveProgress(2, m_MapProgress + 1);
        }

        if (isSuccess)
        {
            //过关返回界面判断
            //Map：0-53 1-79 2-91 3-103 4-115
            switch (PlayLevelIndex)
            {
                case 53:
                case 79:
                case 91:
                case 103:
                case 115: PlayerPrefs.SetString("BackScene", "Map"); break;
                default: PlayerPrefs.SetString("BackScene", "Level"); break;
            }
        }

        if (!isSuccess)
        {
            // The key is CarLvFull joined with the selected car index, e.g. CarLvFull2 for car 2;
            // when it holds anything but 3, or is missing and read as 0, a loss leads to the
            // upgrade screen, otherwise to the car screen.
            if (PlayerPrefs.GetInt("CarLvFull" + Saver.GetSelect("CarSelect"), 0) != 3)
            {
                PlayerPrefs.SetString("BackScene", "Upgrade");
            }
            else 
            {
                PlayerPrefs.SetString("BackScene", "Car");
            }
        }
        // Clearing the flag ends the LevelCanvas timer and fuel loops, which run only while
        // IsPlaying is true.
        m_IsPlaying = false;
    }
   
    public void ClearProgress()
    {
        m_IsPlaying = false;
        m_PlayLevelIndex = -1;
        // The play-map index is left in memory here; map progress is reset with its storage.
        m_LevelProgress = -1;
        m_MapProgress = -1;

        Saver.SetLevelProgress(-1);
        Saver.SetMapProgress(-1);
    }
    #endregion
}
