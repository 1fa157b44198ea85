/*
 * Two components: TurnData only holds a RoadType; AniRotation gives its object a random starting
 * yaw, then turns it TurnSpeed degrees per second about local Y.
 */
using System;
using UnityEngine;

public class TurnData : MonoBehaviour
{
    public RoadType roadType;
}

/// <summary>
/// 物件自旋
/// </summary>
public class AniRotation : MonoBehaviour
{
    /// <summary>
    /// 旋转速度
    /// </summary>
    public float TurnSpeed = 200;

    private void Start()
    {
        float _r = UnityEngine.Random.Range(0, 360);
        this.transform.Rotate(new Vector3(0, _r, 0));
    }
    private void Update()
    {
        gameObject.transform.Rotate(new Vector3(0, TurnSpeed * Time.deltaTime, 0));
    }
}
