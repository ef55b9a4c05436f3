/*
 * Registers a scene's view components with the framework when the scene is entered, choosing them
 * by SceneArgs.SceneIndex. The loading view is registered for every scene; scene 1 adds the menu
 * views, scenes 2 and 3 add the same level views, and other indices add nothing more.
 */
using UnityEngine;

internal class EnterSceneComand : Controller
{
    public override void Execute(object data)
    {
        SceneArgs args = data as SceneArgs;

        // GameObject.Find returns only active objects, so UILoading, MenuTools, Canvas and Camera
        // must be active when this command runs.
        RegisterView(GameObject.Find("UILoading").GetComponent<UILoading>());

        switch (args.SceneIndex)
        {
            case 0:
                break;
            case 1:
                // Submenus are reached with transform.Find, which, unlike GameObject.Find, also
                // finds inactive children, so hidden panels can still be registered.
                RegisterView(GameObject.Find("MenuTools").GetComponent<MenuTools>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("SettingsMenu").GetComponent<Pause>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("Sign").GetComponent<UISign>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("MapSelect").GetComponent<MapSelect>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("LevelSelect").GetComponent<UILevelSelect>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("CarSelect").GetComponent<UICarSelect>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("Upgrade").GetComponent<Upgrade>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("ShopUI").GetComponent<UIShop>());
                RegisterView(GameObject.Find("MenuTools").transform.Find("UIAchievement").GetComponent<UIAchievement>());
                break;
            case 2:
                // Pause_Menu, Win_Menu and Lost_Menu are children of the level Canvas; Pause is
                // the same view type scene 1 registers from SettingsMenu.
                RegisterView(GameObject.Find("Canvas").GetComponent<LevelCanvas>());
                RegisterView(GameObject.Find("Camera").GetComponent<SmoothFollow2D>());
                RegisterView(GameObject.Find("Canvas").transform.Find("Pause_Menu").GetComponent<Pause>());
                RegisterView(GameObject.Find("Canvas").transform.Find("Win_Menu").GetComponent<UIWin>());
                RegisterView(GameObject.Find("Canvas").transform.Find("Lost_Menu").GetComponent<UILost>());
                break;
            case 3: //3跟2在逻辑上是相同的切换方式，游戏一样，只是场景不同
                RegisterView(GameObject.Find("Canvas").GetComponent<LevelCanvas>());
                RegisterView(GameObject.Find("Camera").GetComponent<SmoothFollow2D>());
                RegisterView(GameObject.Find("Canvas").transform.Find("Pause_Menu").GetComponent<Pause>());
                RegisterView(GameObject.Find("Canvas").transform.Find("Win_Menu").GetComponent<UIWin>());
                RegisterView(GameObject.Find("Canvas").transform.Find("Lost_Menu").GetComponent<UILost>());
                break;
            case 4:
                break;
            default:
                break;
        }
    }
}
