/*
 * On collision, looks up the CG object registered under the other body's root CgData id and calls
 * PlayCarFly on it. Bodies that have no data or no registered object are ignored.
 */
using UnityEngine;

/// <summary>
/// CG事件控制器
/// </summary>
public class CgEvent : MonoBehaviour
{
    void OnCollisionEnter(Collision pCollision)
    {
        CgData data = pCollision.transform.root.GetComponent<CgData>();
        if (data == null) return;
        CgObject cgObj = CGManager.GetCGObject(data.cgObjId);
        if (cgObj == null) return;
        cgObj.PlayCarFly();
    }
}
