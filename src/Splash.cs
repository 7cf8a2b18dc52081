/*
 * Awake marks this object DontDestroyOnLoad, so it survives scene loads.
 */
using UnityEngine;

[System.Serializable]
public class Splash : MonoBehaviour
{
    public bool pHasShown;

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public virtual void Main()
    {
    }
}
