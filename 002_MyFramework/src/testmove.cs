/*
 * Once F is held during a physics step, the object moves forward by MoveSpeed every fixed step, by
 * setting position directly. The first collision zeroes MoveSpeed and the rigidbody's velocity.
 */
using UnityEngine;

public class testmove : MonoBehaviour
{
    public float MoveSpeed;
    Rigidbody Rid;
    bool go = false;
    // Use this for initialization
    void Start()
    {
        Rid = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if(Input.GetKey(KeyCode.F)){
            go = true;
        }
        if(go){
            transform.position += transform.forward * MoveSpeed; 
        }
        
    }

    void OnCollisionEnter(Collision collision)
    {
        MoveSpeed = 0;
        Rid.velocity = Vector3.zero;
    }
    
}
