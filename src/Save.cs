/*
 * Plain data holders: achievement progress, a level's name, background, road and starting score,
 * and a level's unlock and star state.
 */
using System;
using UnityEngine;


public class Achieve
{
    public int achieveIndex;

    public int Progress;

    public int LvProgress;
}
//关卡结构
public class Level
{
    public string Name;
    public string Background;
    public string Road;
    public int InitScore;
}

public class LevelPre
{
    //索引
    public int LevelID;
    //是否解锁
    public bool IsLocked;
    //通过星星数
    public int PassStarNum;
}
