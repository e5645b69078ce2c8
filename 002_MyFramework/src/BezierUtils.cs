using UnityEngine;

public class BezierUtils :ScriptableObject
{
    
    //计算出贝塞尔曲线上的点.
    private static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {

        //Return:(1 - t) * (1 - t) * p0 + 2 * t * (1 - t) * p1 + t * t * p2;
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;     

        Vector3 p = uu * p0; //first term
        p += 2 * u * t * p1; //second term
        p += tt * p2; //third term 

        return p;

    }



    /// <summary>
    /// Returns segmentNum points for t = 1/n up to 1. The start point is left out and the last
    /// element equals endPoint. Example: n = 4 samples t = 0.25, 0.5, 0.75, 1. n = 0 gives an empty
    /// array.
    /// </summary>
    public static  Vector3[] GetBeizerList(  Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
       

        Vector3[] path = new Vector3[segmentNum];


        for (int i = 1; i <= segmentNum; i++)
        {

            float t = i / (float)segmentNum;
            path[i - 1] =  CalculateQuadraticBezierPoint(t, startPoint, controlPoint, endPoint);
        }
        return path;
    }
}
