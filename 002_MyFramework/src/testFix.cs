/*
 * Every frame, snaps g1 to (0, 0, -3) and g2 to (0, 0, 10) whenever its y is not exactly 0, and
 * logs each snap.
 */
using UnityEngine;

public class testFix : MonoBehaviour {

    public Transform g1;
    public Transform g2;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (g1.position.y!=0)
        {
            Debug.Log("11111111111111111111111111111111111111111");
         g1.position = new Vector3(0, 0, -3);
        }
        if (g2.position.y != 0)
        {
            Debug.Log("22222222222222222222222222222222222222222");
            g2.position = new Vector3(0, 0, 10);
        }
       
	}
}
