/*
 * Exposes the most recently awakened component of type T through Instance, which stays null until
 * its Awake runs.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;
    public static T Instance
    {
        get{ return m_instance;}
    }
    protected Singleton(){}
    protected virtual void Awake()
    {
        m_instance = this as T;
    }
}
