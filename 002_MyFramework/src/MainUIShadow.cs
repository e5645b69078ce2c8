/*
 * Each frame, places this object where the ray from lightPos through model crosses its own plane,
 * then zeroes y.
 */
using UnityEngine;

public class MainUIShadow : MonoBehaviour
{
    public Transform model;
    public Transform lightPos;

    void Update()
    {

        Vector3 interPoint = GetIntersectWithLineAndPlane(lightPos.position, model.position - lightPos.position, transform.up, transform.position);
        transform.position = new Vector3(interPoint.x, 0, interPoint.z);
        
    }



   public static Vector3 GetIntersectWithLineAndPlane(Vector3 point, Vector3 direct, Vector3 planeNormal, Vector3 planePoint)
    {
        // Example: point (0,10,0), direction down, normal up and plane at the origin give d = -10
        // / -1 = 10 and the result (0,0,0).
        float d = Vector3.Dot(planePoint - point, planeNormal) / Vector3.Dot(direct.normalized, planeNormal);

        return d * direct.normalized + point;
    }

}
