/*
 * Creates the App singleton on Awake so the framework starts when this object loads.
 */
using UnityEngine;

public class AppEnter : MonoBehaviour
{
    private string itemPath = "UI/Canvas";

    void Awake()
    {
        MyFramework.MonoSingleton<App>.Instance();
    }
}
