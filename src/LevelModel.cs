/*
 * Holds per-level play time, fuel time, distance and gold under the model name M_LevelModel.
 * GameTime and FuelTime can be read and set, while Distance is read-only. Each coroutine waits one
 * second and then changes its counter by a single step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelModel : Model
{
    #region Field

    private float   m_GameTime;
    private float   m_FuelTime;
    private int     m_Distance;
    private int     m_Golds;
    
    #endregion

    #region Properties

    public override string Name
    {
        get { return "M_LevelModel"; }
    }

    public float GameTime
    {
        get { return m_GameTime; }
        set
        {
            m_GameTime = value;
        }
    }

    public float FuelTime
    {
        get
        {
            return m_FuelTime;
        }
        set
        {
            m_FuelTime = value;
        }
    }

    public int Distance
    {
        get { return m_Distance; }
    }

    #endregion
    #region Public Function

    public void StartCounting()
    {
        
    }

    IEnumerator TimeStarts()
    {
        yield return new WaitForSeconds(1f);
        m_GameTime ++;
    }

    IEnumerator FuelStarts()
    {
        yield return new WaitForSeconds(1f);
        m_FuelTime--;
    }
    #endregion
}
