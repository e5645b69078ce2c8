/*
 * Event data carrying a battle node, a count and an on-fire flag; the constructor sets all three,
 * and each can be read and changed through its property.
 */
using System;
using UnityEngine;

public class nodeEventArgs:EventArgs
{
    private bool isOnfire;
    public bool IsOnfire
    {
        get { return isOnfire; }
        set { isOnfire = value; }
    }

    private BattleData.nodes node;
    public BattleData.nodes Node
    {
        get { return node; }
        set { node = value; }
    }
    private int count;
    public int Count
    {
        get { return count; }
        set { count = value; }
    }
    public nodeEventArgs(BattleData.nodes _node, int _count, bool _isOnfire)
    {    
        node = _node;
        count = _count;
        isOnfire = _isOnfire;
    }
}
