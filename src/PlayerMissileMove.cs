/*
 * Flies a spawned missile forward every frame until its lifetime runs out, then destroys it.
 * Callers set Speed and then call SetInfo, ResetParent, SetRoatation and DoMove in that order.
 * SetInfo picks a target ahead, ResetParent moves the missile under the car body's parent,
 * SetRoatation pitches it toward the target, and DoMove starts the Move coroutine. OnDestroy stops
 * that coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerMissileMove : MonoBehaviour
{
    public float Speed;
    private float m_LifeTime;
    private bool move = true;
    private Vector3 m_Target;
    private float m_Speed;
    private float m_AcceleratedSspeed = 20;

    private float m_PosX;
    private float m_PosY;

    public void SetInfo()
    {
        // The target lies 40 to 50 units ahead along world z, at the missile's own x and the car
        // body's height.
        float zPos = Random.Range(this.transform.position.z + 40, this.transform.position.z + 50);
        // Three seconds of lifetime, counted down in Move.
        m_LifeTime = 3;
		Vector3 _CarBodyPos = PlayerManager.GetPlayer().CarBody.transform.position;
        float yPos = _CarBodyPos.y;
        m_Target = new Vector3(this.transform.position.x, yPos, zPos);
    }

    public void DoMove()
    {
        move = true;
        StartCoroutine("Move");
    }

    public void ResetParent()
    {
        if (PlayerManager.GetPlayer() != null)
        {
            transform.parent = PlayerManager.GetPlayer().CarBody.transform.parent;  
        }
        else
        {
            Debug.LogError("Player is null");
        }
    }

    public void SetRoatation()
    {
        Vector3 _Direction = m_Target - this.transform.position;
        // Vector3.Angle is unsigned (0 to 180), so the value is applied as a positive pitch about
        // x.
        float _Angle = Vector3.Angle(_Direction, this.transform.forward);
        if (_Angle >= 90)
        {
            this.transform.rotation = Quaternion.Euler(new Vector3(_Angle, 0, 0));
        }
        else
        {
            this.transform.rotation = Quaternion.Euler(new Vector3(_Angle, 0, 0));
        }
    }

    private IEnumerator Move()
    {
        m_PosX = this.transform.localPosition.x;
        m_PosY = this.transform.localPosition.y;

        while (move)
        {
            m_LifeTime -= Time.deltaTime;
            if (m_LifeTime <= 0)
            {
                // Destroy takes effect at the end of the frame, so the rest of this iteration
                // still runs.
                OnKill();
            }
            // At or below local height 3, the rotation is reset so the missile flies level.
            if (this.transform.localPosition.y <= 3)
            {
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }

            // Step per frame is Speed/100 plus deltaTime*20. For example, Speed 50 at 60 fps gives
            // 0.5 + 0.333, about 0.83 units.
            m_Speed = Speed / 100 + Time.deltaTime * m_AcceleratedSspeed;
            this.transform.Translate(Vector3.forward * m_Speed);
            yield return null;
        }
    }

    public void OnKill()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        StopCoroutine("Move");
    }
}
