/*
 * Slides its object along negative local z by a signed travel length, then stops; once z would
 * pass -20 the object is destroyed. Start calls Move, which flips the speed's sign for a negative
 * length and starts the DoMoveLen coroutine by name, so Kill can stop it by the same name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class AOEBehavior : MonoBehaviour
{
    private bool m_InMove;
    private float m_PosX;
    private float m_PosZ;
    private float m_PosY;
    private float m_MoveLen = 100f;
    private float m_MoveSpeed = 10f;

    private void Start()
    {
        Move();
    }

    private void Move()
    {
        if (m_MoveLen < 0)
        {
            m_MoveSpeed *= -1;
        }
        m_InMove = true;
        StartCoroutine("DoMoveLen");
    }

    /// <summary>
    /// Each frame the step is speed times deltaTime, cut down to whatever length remains; e.g.
    /// length 100, speed 10 and deltaTime 0.02 give 0.2 per frame, about 500 frames in all.
    /// </summary>
    IEnumerator DoMoveLen()
    {
        float _moveStep = 0f;
        m_PosY = gameObject.transform.localPosition.y;
        m_PosZ = gameObject.transform.localPosition.z;

        while (m_InMove && m_MoveLen != 0)
        {
            m_PosX = gameObject.transform.localPosition.x;
            _moveStep = m_MoveSpeed * Time.deltaTime;
            if (Mathf.Abs(m_MoveLen) < Mathf.Abs(_moveStep))
            {
                _moveStep = m_MoveLen;
            }
            m_PosZ = transform.localPosition.z - _moveStep;
            if (m_PosZ < -20f)
            {
                Destroy(gameObject);
            }
            gameObject.transform.localPosition = new Vector3(m_PosX, m_PosY, m_PosZ);
            m_MoveLen -= _moveStep;
            yield return null;
        }
        m_InMove = false;
    }

    private void Kill(object[] args)
    {
        m_InMove = false;
        m_MoveLen = 0;
        StopCoroutine("DoMoveLen");
        gameObject.SetActive(false);
        GameObject.Destroy(gameObject);
    }

    private void OnDestroy()
    {
        TimeManager.RemoveTimeBack(new TimeBackHandle(Kill));
    }
}
