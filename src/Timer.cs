/*
 * On start, updates the stored daily sign-in state when a day boundary has passed, then counts
 * game time up by one each second.
 */
using System.Collections;
using UnityEngine;

public class Timer : Singleton<Timer>
{
    long m_GameTime;

    public long GameTime
    {
        get { return m_GameTime; }
    }

    protected override void Awake()
    {
        base.Awake();

        //存储游戏登录时间与更新时间
        m_GameTime = Saver.GetNowTime();

        if (m_GameTime >= long.Parse(Saver.GetUpdateTime()))
        {
            long dTimer = m_GameTime - long.Parse(Saver.GetUpdateTime());
            long dUpdate = dTimer / 86400;

            if (dUpdate > 0 || Saver.GetSignIn() == 7)
                Saver.SetSignIn(0);

            Saver.SetSignIsTime("true");

            Saver.SetGameDays(Saver.GetGameDays() + 1);
            // Example: stored U and now U+100000 give dUpdate 1, a sign-in reset, and next
            // boundary U+172800, the first one after now.
            Saver.SetUpdateTime((long.Parse(Saver.GetUpdateTime()) + 1 * 86400 * (dUpdate + 1)).ToString());
        }

        StartCoroutine(RegisterTime());
    }

    IEnumerator RegisterTime()
    {
        while (true)
        {
            m_GameTime++;
            // WaitForSeconds follows Time.timeScale.
            yield return new WaitForSeconds(1f);
        }
    }
}
