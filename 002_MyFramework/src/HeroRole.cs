/*
 * A base behaviour whose click hook does nothing unless a subclass overrides OnMouseDown.
 */
using UnityEngine;

public class HeroRole : MonoBehaviour {

    public virtual void OnMouseDown()
    {
    }
}
