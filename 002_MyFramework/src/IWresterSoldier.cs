using UnityEngine;

public interface IWresterSoldier
{
    void Wrest(Transform target);
    void ThrowOut(Vector3 target);
    void CaughtUp(Transform target);
}
