/*
 * Keeps a child shadow at its starting world height beneath the parent and shrinks it as the
 * parent rises.
 */
using UnityEngine;

public class SoldierShadow : MonoBehaviour
{
    Transform parent;
    float worldY;
    Vector3 originalSize;
    public float ZoomOutDelta = 0.15f;
    void Start()
    {
        parent = transform.parent;
        worldY = transform.position.y;
        originalSize = transform.localScale;
    }
    void Update()
    {
        FollowParent();
        ZoomOut(parent.position.y);
    }
    void FollowParent()
    {
        Vector3 worldPostion = new Vector3(parent.position.x, worldY, parent.position.z);
        // Converted to parent space because localPosition is relative to the parent.
        Vector3 localPosition = parent.InverseTransformPoint(worldPostion);
        transform.localPosition = localPosition;
    }
    protected void ZoomOut(float height)
    {
        // E.g. a parent height of 2 with ZoomOutDelta 0.15 gives 0.7 of the original size.
        float factor = 1 - height * ZoomOutDelta;
        transform.localScale = originalSize * factor;
    }
}
