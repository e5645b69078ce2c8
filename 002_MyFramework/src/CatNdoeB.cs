/*
 * A variant of CatNodeA that turns the other way. Each step cycles the direction (1,0), (0,1),
 * (-1,0), (0,-1), which is the reverse of CatNodeA's order. The target rotation adds 90 degrees on
 * z instead of subtracting them.
 */
using UnityEngine;
using DG.Tweening;

public class CatNdoeB : CatNodeA {

    public override void NextNodeDir()
    {
        // A direction outside these four pairs is left unchanged.
        if (seeNode.Direction_X == 1 && seeNode.Direction_Y == 0)
        {
            seeNode.Direction_X = 0;
            seeNode.Direction_Y = 1;
        }
        else if (seeNode.Direction_X == 0 && seeNode.Direction_Y == 1)
        {
            seeNode.Direction_X = -1;
            seeNode.Direction_Y = 0;
        }
        else if (seeNode.Direction_X == -1 && seeNode.Direction_Y == 0)
        {
            seeNode.Direction_X = 0;
            seeNode.Direction_Y = -1;
        }
        else if (seeNode.Direction_X == 0 && seeNode.Direction_Y == -1)
        {
            seeNode.Direction_X = 1;
            seeNode.Direction_Y = 0;
        }
    }

    /// <summary>
    /// The same quarter turn as NextNodeDir, applied to the committed curNode.
    /// </summary>
    public override void CurNodeDirFix()
    {
        if (curNode.Direction_X == 1 && curNode.Direction_Y == 0)
        {
            curNode.Direction_X = 0;
            curNode.Direction_Y = 1;
        }
        else if (curNode.Direction_X == 0 && curNode.Direction_Y == 1)
        {
            curNode.Direction_X = -1;
            curNode.Direction_Y = 0;
        }
        else if (curNode.Direction_X == -1 && curNode.Direction_Y == 0)
        {
            curNode.Direction_X = 0;
            curNode.Direction_Y = -1;
        }
        else if (curNode.Direction_X == 0 && curNode.Direction_Y == -1)
        {
            curNode.Direction_X = 1;
            curNode.Direction_Y = 0;
        }
    }

    public override Vector3 CurAngle()
    {
        // Subtracting -90 adds 90: a RotaForm at z 0 targets z 90.
        return transform.Find("RotaForm").eulerAngles - new Vector3(0, 0, -90);
    }

    public override void ShowAnimation()
    {
        
        base.ShowAnimation();
    }

}
