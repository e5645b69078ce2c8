using UnityEngine;
using MyFramework;

/// <summary>
/// 一排卡牌的类型与位置
/// </summary>

public class CardRow : MonoBehaviour
{
    public int CardType { get; set; }
    public Vector3 StayPos { get; set; }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        SmoothMove();
    }

    /// <summary>
    /// Moves 10% of the remaining gap toward StayPos each frame, so the easing speed depends on
    /// frame rate.
    /// </summary>
    void SmoothMove()
    {
        if (transform.localPosition != StayPos)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition,StayPos,0.1f);
        }
    }
}
