/*
 * Carries the scene index that EnterSceneComand chooses views by; it defaults to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneArgs
{
    public int SceneIndex = 0;
}
