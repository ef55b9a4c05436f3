/// <summary>
/// Ends the level in GameModel with the outcome from LevelEndArgs, stops the car music, then plays
/// the win or lose sound and shows the matching menu.
/// </summary>
internal class EndLevelCommand : Controller
{
    public override void Execute(object data)
    {
        LevelEndArgs args = data as LevelEndArgs;
        GameModel m = GetModel<GameModel>();
        m.EndLevel(args.IsSuccess);
        Game.Instance.Sound.StopCarMusic();
        if (args.IsSuccess)
        {
            Game.Instance.Sound.PlayEffect("win");
            GetView<UIWin>().Show();
        }
        else
        {
            Game.Instance.Sound.PlayEffect("lose");
            GetView<UILost>().Show();
        }
    }
}
