using UnityEngine;

/// <summary>
/// 角色身后随出的效果
/// </summary>
public class RoleFollowMove : MonoBehaviour
{
    public GameObject targetFollowed;
    public float timeLife = 1.0f;
    public float detaSpeed;

    /// <summary>
    /// 开始处理
    /// </summary>
    void Start()
    {
        // The trail object destroys itself after timeLife seconds whatever else it is doing.
        Invoke("Disappear", timeLife);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    void Disappear()
    {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // The target must carry a CharacterController, or this throws every frame.
        float tSpped = Vector3.Magnitude(targetFollowed.GetComponent<CharacterController>().velocity);
        Rigidbody tBody = gameObject.GetComponent<Rigidbody>();
        // The velocity scale is (speed - detaSpeed) / speed, for example (20 - 5) / 20 = 0.75. A
        // target standing still leaves the velocity as it is, and when detaSpeed exceeds the speed
        // the factor turns negative and reverses the velocity.
        if (tSpped == 0)
            return;
        float tSpeedBL = (tSpped - detaSpeed) / tSpped;
        tBody.velocity = tSpeedBL * tBody.velocity;
    }
}
