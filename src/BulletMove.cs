/*
 * Moves a pooled projectile along its own forward axis every unpaused frame and recycles it once
 * it passes its distance: tag Bullet when local z reaches distance, tag MonsterBullet when local z
 * reaches -distance. Start caches the collider and transform, then reparents the bullet under the
 * player's car root and re-enables the collider that RecyleObj disables.
 */
using UnityEngine;
using System;

public class BulletMove : MonoBehaviour
{
    private int id;
    private int index;
    private float speed;
    private float distance;
    private Transform m_transform;

    public BoxCollider m_BoxCollider;

    public int Id
    {
        set { id = value; }
    }

    public int Index
    {
        set { index = value;  }
    }

    public float Speed
    {
        set { speed = value; }
    }

    public float Distance
    {
        set { distance = value; }
    }

    private void Start()
    {
        m_BoxCollider = GetComponent<BoxCollider>();
        m_transform = transform;
        ResetParent();
    }

    void Update()
    {
        if (MonsterMgr.Instance.IsPause())
        {
            return;
        }
        Move();
        if (tag.Equals("Bullet"))
        {
            Vector3 vec = m_transform.localPosition;
            if (vec.z >= distance)
            {
                RecyleObj();
                return;
            }
        }

        if (tag.Equals("MonsterBullet"))
        {
            if (m_transform.localPosition.z <= -distance)
            {
                RecyleObj();
                return;
            }
        }
        
    }

    public void Move()
    {
        // Speed is in world units per second; e.g. speed 50 at deltaTime 0.02 moves 1 unit.
        m_transform.Translate(m_transform.forward * speed * Time.deltaTime, Space.World);
    }

    public void ResetParent()
    {
        global::PlayerObject player = PlayerManager.GetPlayer();
        if (player == null)
        {
            return;
        }
        // A bullet with no parent stays unparented, and its collider is left as it is.
        if (m_transform.parent == null)
        {
            return;
        }
        if (tag.Equals("Bullet"))
        {
            m_transform.parent = player.CarBody.transform.root;
        }
        else if (tag.Equals("MonsterBullet"))
        {
            m_transform.parent = player.CarBody.transform.root;
        }
        m_BoxCollider.enabled = true;
    }

    public void RecyleObj()
    {
        m_BoxCollider.enabled = false;
        // Ids the pool cannot take back are destroyed instead of recycled.
        if (!ObjectPoolManger.GetInstance().IsAvailable(id))
        {
            GameObject.Destroy(gameObject);
            return;
        }
        ObjectPoolManger.GetInstance().RecyleObj(id, index, null);
    }
}
