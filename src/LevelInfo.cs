/// <summary>
/// Plain record for one level row, built by StaticData from the level table.
/// </summary>
public class LevelInfo 
{
    public int id;
    
    public int oneStarTime;

    public int towStarTime;

    public int shreeStarTime;

    public int levelLength;

    public int awardGem;
}
