using UnityEngine;

public class AppEnter : MonoBehaviour
{
    private string itemPath = "UI/Canvas";

    void Awake()
    {
        App game = MyFramework.MonoSingleton<App>.Instance();
    }
}
