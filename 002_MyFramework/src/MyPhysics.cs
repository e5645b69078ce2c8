using UnityEngine;

/// <summary>
/// Flies its object to a target on a timed arc, one fixed step per call, as soldiers jump when picked up.
/// </summary>
public class MyPhysics : MonoBehaviour
{
    public float Gravity = -9.8f;
    public float ZoomInDelta = 0.1f;
    float velocityVertical;
    float timeLeft;

    /// <summary>
    /// Launch speed for a symmetric arc that lands after duration.
    /// </summary>
    public void StartJump(float duration)
    {
        velocityVertical = -0.5f * Gravity * duration;
        timeLeft = duration;
    }

    /// <summary>
    /// Covers the horizontal distance left in equal parts over the steps left; the height follows gravity.
    /// </summary>
    public void MoveTowardTargetWhinTime(Vector3 target, float duration)
    {
        Vector3 pos = transform.position;
        float steps = Mathf.Max(timeLeft / Time.fixedDeltaTime, 1);
        pos.x += (target.x - pos.x) / steps;
        pos.z += (target.z - pos.z) / steps;
        pos.y += velocityVertical * Time.fixedDeltaTime;
        velocityVertical += Gravity * Time.fixedDeltaTime;
        timeLeft -= Time.fixedDeltaTime;
        transform.position = pos;
    }

    public void ChangeSizeDependsHeight(float y)
    {
        transform.localScale = Vector3.one * (1 + y * ZoomInDelta);
    }

    public void RotateOrLookAtIt(Vector3 target)
    {
        transform.LookAt(target);
    }
}
