/*
 * Flies a missile: SetRoatation aims it at Target, DoMove restarts its trail effect and starts the
 * Move coroutine, and Kill stops the coroutine and destroys the object. ResetParent moves it under
 * the parent of the player's car body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissileMove : MonoBehaviour
{
    public float Speed;
    public GameObject Target;

    private FxLoder fxLoader;
    private float m_Speed;
    private float m_PosX;
    private float m_PosY;
    private bool move = true;
    private float m_AcceleratedSspeed = 20;

    private void Start()
    {
    }

    public void ResetParent()
    {
        global::PlayerObject player = PlayerManager.GetPlayer();
        if (player != null)
        {
            base.transform.parent = player.CarBody.transform.parent;
        }
        else
        {
            Debug.LogError("Player is null");
        }
    }

    public void SetRoatation()
    {
        Vector3 to = Target.transform.position - base.transform.position;
        // Vector3.Angle is unsigned, from 0 to 180. Yaw becomes the angle to the right axis minus
        // 90, so a target straight ahead, which is 90 degrees from right, gives yaw 0.
        float num = Vector3.Angle(to, base.transform.right);
        if (num >= 90f)
        {
            base.transform.rotation = Quaternion.Euler(new Vector3(0f, -(90f - num), 0f));
        }
        else
        {
            base.transform.rotation = Quaternion.Euler(new Vector3(0f, num - 90f, 0f));
        }
        float angle = Vector3.Angle(to, base.transform.forward);
        base.transform.rotation = Quaternion.Euler(new Vector3(-(180f - angle), base.transform.localRotation.eulerAngles.y, 0f));
    }

    public void DoMove()
    {
        move = true;
        ShowFx();
        StartCoroutine("Move");
    }

    IEnumerator Move()
    {
        m_PosX = base.transform.localPosition.x;
        m_PosY = base.transform.localPosition.y;
        while (move)
        {
            // The per-frame distance is recomputed each frame, not accumulated: Speed 50 at
            // deltaTime 0.02 gives 0.5 + 0.4 = 0.9 units, moved along local -z.
            m_Speed = Speed / 100f + Time.deltaTime * m_AcceleratedSspeed;
            base.transform.Translate(-Vector3.forward * m_Speed);
            yield return null;
        }
    }

    private void ShowFx()
    {
        if (fxLoader == null)
        {
            fxLoader = new FxLoder();
            fxLoader.LoadFx(3003, base.transform.FindChild("daodan01"), true);
        }
        else
        {
            // Toggling the loaded effect off and on restarts it.
            fxLoader.SetFxObjActive(false);
            fxLoader.SetFxObjActive(true);
        }
    }

    public void Kill()
    {
        move = false;
        StopCoroutine("Move");
        GameObject.Destroy(gameObject);
    }
}
