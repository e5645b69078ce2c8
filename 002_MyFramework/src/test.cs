/*
 * Draws lines with LineRenderers. Awake logs the number of cubs and draws a line between the first
 * two, so it needs at least two. A drag start creates a zero-length line at the pointer and stores
 * it in lines. Dragging moves that line's end point. addColliderToLine fits a box collider along a
 * segment from its length, midpoint and slope.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class test : MonoBehaviour
{
    public List<LineRenderer> lines;
    private LineRenderer curRender;
    public GameObject line;
    private Vector3 StartPos;
    private Vector3 EndPos;
    public Transform[] cubs;
    private void Awake()
    {
        Debug.Log(cubs.Length);
        GenerateLine(cubs[0].position, cubs[1].position);
    }
    /// <summary>
    /// Adds a two-point line 0.1 units wide on a new child of the shared line object (an object
    /// holds only one renderer) and records its start point.
    /// </summary>
    LineRenderer GenerateLine(Vector3 startPoint, Vector3 endPoint)
    {
        LineRenderer line = new GameObject("line").AddComponent<LineRenderer>();
        line.transform.SetParent(this.line.transform, false);
        line.positionCount = 2;
        line.SetPosition(0, startPoint);
        line.SetPosition(1, endPoint);
        line.startWidth = 0.1f;
        line.endWidth = 0.1f;
        StartPos = startPoint;
        return line;
    }
    /// <summary>
    /// Moves only the end point; the start stays where GenerateLine put it.
    /// </summary>
    void RotateLine(ref LineRenderer line, Vector3 destPoint)
    {
        line.SetPosition(1, destPoint);
    }

    void FixedUpdate()
    {
    }

    public void OnPointerDragBegin(Vector3 pos)
    {
        // curRender is set here, so OnPointerDragging needs a prior drag begin.
        curRender = GenerateLine(pos, pos);
        lines.Add(curRender);
        
    }

    public void OnPointerDragging(Vector3 pos)
    {
        RotateLine(ref curRender, pos);
        EndPos = pos;
    }
    
    
    void addColliderToLine(ref BoxCollider col,Vector3 startPos,Vector3 endPos)
    {

        col.transform.parent = curRender.transform;
        float dis = Vector3.Distance(startPos, endPos);
        col.size = new Vector3(dis, 0.1f, 1f);
        //position
        Vector3 centerPos = new Vector3((startPos.x + endPos.x) / 2,startPos.y, (startPos.z + endPos.z) / 2); 
        col.transform.position = centerPos;
        Debug.Log(centerPos);
        //rotation
        float tanValue = Mathf.Abs(startPos.y - endPos.y) / Mathf.Abs(startPos.x - endPos.x);
        // Negates the slope when the segment rises leftward or falls rightward. From (0,0,0) to
        // (2,2,0) the angle is +45; from (0,0,0) to (-2,2,0) it is -45.
        if (startPos.y < endPos.y && startPos.x > endPos.x || endPos.y < startPos.y && endPos.x > startPos.x)
        {
            tanValue *= -1;
        }
        // Mathf.Rad2Deg is degrees per radian. Equal x values give an infinite slope and 90 degrees.
        tanValue = Mathf.Rad2Deg * Mathf.Atan(tanValue);
        col.transform.Rotate(0, 0, tanValue);

    }

    void Update()
    {


    }

    
    // Use this for initialization
    void Start()
    {
    }
    
    public IEnumerator Wait()
    {
        // Yielding 0 resumes on the next frame.
        yield return 0;
    }

    IEnumerator delayCall()
    {
        yield return new WaitForSeconds(5);
    }
}
