using UnityEngine;

/// <summary>
/// Moves along a list of points at m_Speed units per second, turning around the Y axis toward each
/// segment.
/// </summary>
public class AutoMove : MonoBehaviour
{

    public float m_Speed = 1;

    Vector3[] m_Points;

    int m_Index = 0;

    Vector3 m_Target;

    Vector3 m_MoveDirection;

    float m_TaragetAngle;

    float m_CurAngle;

    bool m_InMove = false;

    void Start()
    {
        this.m_TaragetAngle = this.transform.rotation.eulerAngles.y;

        m_CurAngle = m_TaragetAngle;

    }

    void Update()
    {
        if (!m_InMove)
        {
            return;
        }

        DoMove();

        DoRotation();

    }

    /// <summary>
    /// Visits every point in order and stops once the last entry is reached.
    /// </summary>
    public void StartMove(Vector3[] pPoints)
    {
        this.m_Index = 0;
        this.m_Points = pPoints;

        this.MoveNextPoint();

        m_InMove = true;
    }

    void DoMove()
    {
        this.transform.position += m_MoveDirection * Time.deltaTime;

        float distance = Vector3.Distance(this.transform.position, this.m_Target);

        // A point counts as reached within 1 unit, so per-frame movement at m_Speed must stay
        // below that to avoid overshooting.
        if (distance <= 1)
        {
            this.MoveNextPoint();
        }
    }

    void MoveNextPoint()
    {
        // After the last point in the array has been reached the object stops moving.
        if (this.m_Index >= this.m_Points.Length)
        {
            m_InMove = false;
            return;
        }

        this.m_Target = this.m_Points[m_Index];

        this.m_Index = m_Index + 1;

        this.m_MoveDirection = this.m_Target - this.transform.position;

        this.m_MoveDirection = this.m_MoveDirection.normalized;

        float angle = Vector3.Dot(this.transform.forward, this.m_MoveDirection);

        // Both vectors are unit length, so this equals Acos of the dot product. It only gives the
        // angle size, so the cross product supplies the turn direction around Y.
        float tarAngle = Mathf.Acos(angle / (this.transform.forward.sqrMagnitude * this.m_MoveDirection.sqrMagnitude)) * 180 / Mathf.PI;
        if (Vector3.Cross(this.transform.forward, this.m_MoveDirection).y < 0)
        {
            tarAngle = -tarAngle;
        }

        this.m_TaragetAngle = this.transform.rotation.eulerAngles.y + tarAngle;


        this.m_MoveDirection *= m_Speed;
    }

    void DoRotation()
    {
        // Eases toward the target yaw at a rate of 2 per second, framerate dependent.
        this.m_CurAngle = Mathf.Lerp(m_CurAngle, m_TaragetAngle, 2 * Time.deltaTime);
        this.transform.rotation = Quaternion.Euler(new Vector3(0, m_CurAngle, 0));
    }
}
