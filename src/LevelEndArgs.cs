//level end arguments
internal class LevelEndArgs
{
    /// <summary>
    /// EndLevelCommand reads this to choose between the win and lose screens.
    /// </summary>
    public bool IsSuccess;
    public int LevelIndex { get; set; }
}
