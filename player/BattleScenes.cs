// The start's loading and battle scenes (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
    static void LoadingScene()
    {
    }

    static void BattleHold()
    {
    }
}
