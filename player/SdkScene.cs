// The start's SDK test screen (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
    public static void RegisterSdk()
    {
    }
}
