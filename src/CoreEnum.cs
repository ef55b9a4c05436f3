/// <summary>
/// 分数类型
/// </summary>
public enum ScoreType
{
    /// <summary>
    /// Category of score, either coins or fuel.
    /// </summary>
    Coin,
    Fuel,
}

public enum ScrollType
{
    /// <summary>
    /// Which kind of item a scroll list shows.
    /// </summary>
    Map,
    Car,
}
