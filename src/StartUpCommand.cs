/// <summary>
/// 启动命令: registers the models and the scene and level controllers.
/// </summary>
internal class StartUpCommand : Controller
{
    public override void Execute(object data)
    {
        RegisterModel(new GameModel());
        RegisterModel(new LevelModel());
        GetModel<GameModel>().Initialize();

        RegisterController(Consts.E_EnterScene, typeof(EnterSceneComand));
        RegisterController(Consts.E_ExitScene, typeof(ExitSceneCommand));
        RegisterController(Consts.E_StartLevel, typeof(StartLevelCommand));
        RegisterController(Consts.E_EndLevel, typeof(EndLevelCommand));
    }
}
