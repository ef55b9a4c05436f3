using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏入口: lives on scene 0 with the sound, data, timer and pool, and is kept across scenes. It
/// starts the MVC once scene 0 is awake and turns every scene load into events.
/// </summary>
public class Game : ApplicationBase<Game>
{
    public Sound Sound
    {
        get { return GetComponent<Sound>(); }
    }

    public StaticData StaticData
    {
        get { return GetComponent<StaticData>(); }
    }

    public Timer Timer
    {
        get { return GetComponent<Timer>(); }
    }

    public ObjectPool ObjectPool
    {
        get { return GetComponent<ObjectPool>(); }
    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        RegisterController(Consts.E_StartUp, typeof(StartUpCommand));
        SendEvent(Consts.E_StartUp);
        SceneManager.sceneLoaded += OnSceneLoaded;
        // Scene 0 finished loading before this Start.
        EnterScene(0);
    }

    public void LoadScene(int level)
    {
        SendEvent(Consts.E_ExitScene);
        SendEvent(Consts.E_OpenLoadingAdd);
        SceneManager.LoadScene(level);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        EnterScene(scene.buildIndex);
    }

    void EnterScene(int index)
    {
        SendEvent(Consts.E_EnterScene, new SceneArgs { SceneIndex = index });
        SendEvent(Consts.E_OpenLoading);
    }
}
