/*
 * A node variant that reverses directions: NextNodeDir flips seeNode and CurNodeDirFix flips
 * curNode to the opposite unit direction, and CurAngle reads the RotaForm child's rotation turned
 * by 180 degrees.
 */
using UnityEngine;
using Spine;

public class CatNodeC : CatNodeA
{
    /// <summary>
    /// 第一种分列的方向计算方式
    /// </summary>
    public override void NextNodeDir()
    {
        // Only the four unit directions are mapped, each to its opposite; any other pair is left
        // unchanged.
        if (seeNode.Direction_X == 1 && seeNode.Direction_Y == 0)
        {
            seeNode.Direction_X = -1;
            seeNode.Direction_Y = 0;
        }
        else if (seeNode.Direction_X == -1 && seeNode.Direction_Y == 0)
        {
            seeNode.Direction_X = 1;
            seeNode.Direction_Y = 0;
        }
        else if (seeNode.Direction_X == 0 && seeNode.Direction_Y == 1)
        {
            seeNode.Direction_X = 0;
            seeNode.Direction_Y = -1;
        }
        else if (seeNode.Direction_X == 0 && seeNode.Direction_Y == -1)
        {
            seeNode.Direction_X = 0;
            seeNode.Direction_Y = 1;
        }
    }

    public override void CurNodeDirFix()
    {
        // Same mapping as NextNodeDir, applied to curNode.
        if (curNode.Direction_X == 1 && curNode.Direction_Y == 0)
        {
            curNode.Direction_X = -1;
            curNode.Direction_Y = 0;
        }
        else if (curNode.Direction_X == -1 && curNode.Direction_Y == 0)
        {
            curNode.Direction_X = 1;
            curNode.Direction_Y = 0;
        }
        else if (curNode.Direction_X == 0 && curNode.Direction_Y == 1)
        {
            curNode.Direction_X = 0;
            curNode.Direction_Y = -1;
        }
        else if (curNode.Direction_X == 0 && curNode.Direction_Y == -1)
        {
            curNode.Direction_X = 0;
            curNode.Direction_Y = 1;
        }
    }

    public override Vector3 CurAngle()
    {
        // Needs a child named RotaForm. The result is not wrapped: a z of 270 gives 90, and a z of
        // 90 gives -90.
        return transform.Find("RotaForm").eulerAngles - new Vector3(0, 0, 180);
    }

    //4个不同状态,触发时调用
    public override void ShowAnimation()
    {
        // Adds nothing to the base behaviour.
        base.ShowAnimation();
    }
}
