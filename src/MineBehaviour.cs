/*
 * Drives a mine prop. From Start it spins the child named Mesh every unpaused frame and plays a
 * one-second animation. When the animation timer calls back, the mine is moved under the car
 * body's parent and slides along local -z until m_MoveLen is used up or it passes z -5.
 * PlayExplosion shows an effect on the player and hands Kill to TimeManager; Kill stops both
 * coroutines and destroys the mine.
 */
using System.Collections;
using UnityEngine;

public class MineBehaviour : PropBehaviour
{
    private Animator m_Animator;
    private GameObject m_AnimTimer;
    private bool m_InMove;
    private float m_PosX;
    private float m_PosZ;
    private float m_PosY;

    /// <summary>
    /// This is the total distance to travel, counted down by each step. Speed is in units per
    /// second, so 100 at 10 takes about ten unpaused seconds.
    /// </summary>
    private float m_MoveLen = 100f;
    private float m_MoveSpeed = 10f;
    private bool m_canRotate = true;

    public string TriggerName;
    public int FxId;

    void Start()
    {
        StartCoroutine("Rotate");
        PlayMineAnim();
    }

    public override void Reset()
    {
    }

    private void Move()
    {
        // A negative length flips the speed, so every step has the same sign as the length left
        // and the countdown can reach zero.
        if (m_MoveLen < 0)
        {
            m_MoveSpeed *= -1;
        }
        m_InMove = true;
        StartCoroutine("DoMoveLen");
    }

    private IEnumerator DoMoveLen()
    {
        float _moveStep = 0f;

        m_PosY = this.gameObject.transform.localPosition.y;
        m_PosZ = this.gameObject.transform.localPosition.z;

        while (m_InMove && m_MoveLen != 0)
        {
            if (!MonsterMgr.Instance.IsPause())
            {
                // X is reread every frame while y is fixed when the move starts, so only x changes
                // made elsewhere carry over.
                m_PosX = this.gameObject.transform.localPosition.x;

                _moveStep = m_MoveSpeed * Time.deltaTime;
                // The last step is clamped to the distance left. For example, with 0.3 left and a
                // step of 0.5, the mine moves exactly 0.3 and the loop ends.
                if (Mathf.Abs(m_MoveLen) < Mathf.Abs(_moveStep))
                {
                    _moveStep = m_MoveLen;
                }
                m_PosZ = this.transform.localPosition.z - _moveStep;
                if (m_PosZ < -5)
                {
                    Destroy(this.gameObject);
                }
                this.gameObject.transform.localPosition = new Vector3(m_PosX, m_PosY, m_PosZ);

                m_MoveLen -= _moveStep;
            }

            yield return null;
        }

        m_InMove = false;
    }

    private IEnumerator Rotate()
    {
        Transform _rotateTransform = this.transform.FindChild("Mesh");
        if (_rotateTransform)
        {
            while (m_canRotate)
            {
                if (!MonsterMgr.Instance.IsPause())
                {
                    _rotateTransform.Rotate(-10, 0, 0);
                }
                yield return null;
            }
        }
    }

    private void PlayMineAnim()
    {
        m_Animator = GetComponent<Animator>();
        if (m_Animator == null)
        {
            Debug.LogError("Mine is no Animator!");
        }
        m_Animator.SetBool(TriggerName, true);
        m_AnimTimer = AnimTimerMgr.CreateTimer();
        m_AnimTimer.GetComponent<AnimTimer>().StartTimer(m_Animator, TriggerName, 1f, AnimFinish, this);
    }

    /// <summary>
    /// Reparenting before the move makes the slide run in the space of the car body's parent.
    /// </summary>
    private void AnimFinish(params object[] args)
    {
        Destroy(m_AnimTimer);
        Destroy(m_Animator);

        this.transform.parent = PlayerManager.GetPlayer().CarBody.transform.parent;
        Move();
    }

    public void PlayExplosion()
    {
        this.transform.FindChild("Mesh").GetComponent<MeshCollider>().enabled = false;

        FxLoder _fxLoder = new FxLoder();
        _fxLoder.LoadFx(FxId, PlayerManager.GetPlayer().MeshModel.transform, 0.2f, true);

        TimeManager.AddTimeBack(Kill, 0.0f, 0.15f);
    }

    private void Kill(object[] args)
    {
        m_InMove = false;
        m_MoveLen = 0f;
        m_canRotate = false;
        StopCoroutine("DoMoveLen");
        StopCoroutine("Rotate");

        this.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        // Unregisters Kill so a mine destroyed another way is not called back after it is gone.
        TimeManager.RemoveTimeBack(Kill);
    }

}
