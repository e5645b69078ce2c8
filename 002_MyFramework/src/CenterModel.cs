/*
 * Each frame, copies target's world x, keeping this object's own y and z.
 */
using UnityEngine;

public class CenterModel : MonoBehaviour {
    public RectTransform target;
    void Update() {
        transform.position = new Vector3(target.position.x, transform.position.y, transform.position.z);
    }
}
