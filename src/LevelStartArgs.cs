//level start arguments
internal class LevelStartArgs
{
    /// <summary>
    /// StartLevelCommand passes this index to GameModel.StartLevel.
    /// </summary>
    public int LevelIndex { get; set; }
}
