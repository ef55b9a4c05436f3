/*
 * Starts the chosen level in GameModel, records the selected car and level through Saver, and
 * loads scene 2, the level scene.
 */
using UnityEngine;

internal class StartLevelCommand : Controller
{
    public override void Execute(object data)
    {
        LevelStartArgs args = data as LevelStartArgs;
        GameModel m = GetModel<GameModel>();
        m.StartLevel(args.LevelIndex);
        LevelModel l = GetModel<LevelModel>();

        // Gold and diamond counts are copied under TempGolds and TempDiams before the level runs.
        PlayerPrefs.SetInt("TempGolds",Saver.GetGolds());
        PlayerPrefs.SetInt("TempDiams", Saver.GetDiams());
        Saver.SetSelect("CarSelect", Saver.GetCurrentShowCar());
        Saver.SetSelect(Consts.LevelSelect, args.LevelIndex);
        Game.Instance.LoadScene(2);
    }
}
