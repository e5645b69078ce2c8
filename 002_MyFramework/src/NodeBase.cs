using UnityEngine;

/// <summary>
/// A cat tile of the battle or foster board.
/// </summary>
public interface NodeBase
{
    BattleData.nodes curNode { get; }
    void LightNode(bool isOnfire, int count);
    void LightNodeEx(bool isOnfire, int count);
    BattleData.nodes Skill(params object[] paramList);
    void RestSeeNode();
    void ShowMiss();
    void ShowFanfuDa(int count, Transform camera);
}
