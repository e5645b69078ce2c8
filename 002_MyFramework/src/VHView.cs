/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class VHView : MonoBehaviour
{ 
    void Start()
    {
    }

    void Update()
    {
    }
}
