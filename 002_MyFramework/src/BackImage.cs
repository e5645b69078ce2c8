/*
 * Moves the object right at 3 units per second and, once local x passes 10, jumps it back to x =
 * -10 so it loops.
 */
using UnityEngine;

public class BackImage : MonoBehaviour
{
    float speed = 3f;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.localPosition.x > 10)
        {
            this.transform.localPosition = new Vector3(-10, this.transform.localPosition.y, this.transform.localPosition.z);
        }
        this.transform.Translate(Vector3.right * Time.deltaTime * speed);
    }
}
