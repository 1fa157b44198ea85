/*
 * Moves the GameObject it sits on so its local x and z ease toward a point taken from a chosen NPC
 * or from the player's car body, with local y pinned at 0.6. The static LockNpc and LockPlayer add
 * the component to a parent and start a target refresh every 0.05 seconds, and Update then
 * interpolates toward that target each frame through fields shared by both paths.
 */
using UnityEngine;

public class LockCar : MonoBehaviour {

#region Params

    float m_CurX;
    float m_CurZ;
    /// <summary>
    /// Fixed height written on every frame that moves; the transform's own y is never read back.
    /// </summary>
    float m_CurY = 0.6f;

    float m_TargetX;
    float m_TargetZ;

    Vector3 m_Position;

    NPCObject m_LockNpc;
    PlayerObject m_LockPlayer;

    RaycastHit m_RayHit;

    int m_RoadsizeLayer;

    Transform m_LockT;

    Vector3 m_RayPosition;

#endregion

    /// <summary>
    /// Adds a new LockCar to pParent, aims it at a random NPC from NPCManager and then calls that
    /// NPC's TryUseShield; a null parent does nothing. Each call adds another component, so two
    /// calls on one parent give two LockCars driving the same transform.
    /// </summary>
    public static void LockNpc(GameObject pParent){
        if (pParent == null)
            return;
        NPCObject npcObject = NPCManager.GetRandomActor();

        var lt = pParent.AddComponent<LockCar>();
        lt.LockNpc(npcObject);
        npcObject.TryUseShield();
    }

    /// <summary>
    /// 玩家车锁
    /// </summary>
    public static void LockPlayer(GameObject pParent){
        if (pParent == null)
            return;
        var lt = pParent.AddComponent<LockCar>();
        lt.LockPlayer();
    }

	void Update () {
        UpdateMove();
	}

    void UpdateMove(){
        // Once both axes are approximately on target the transform is left alone, so y is not
        // rewritten either.
        if (Mathf.Approximately(m_CurX, m_TargetX) && Mathf.Approximately(m_CurZ, m_TargetZ))
            return;

        // Lerp with t = deltaTime * 6 closes about a tenth of the gap per frame at 60 fps: moving
        // from 0 toward 1 gives about 0.1, then 0.19. Mathf.Lerp clamps t at 1, so a frame longer
        // than 1/6 second snaps straight to the target.
        m_CurX = Mathf.Lerp(m_CurX, m_TargetX, Time.deltaTime * 6);
        m_CurZ = Mathf.Lerp(m_CurZ, m_TargetZ, Time.deltaTime * 6);

        m_Position = transform.localPosition;

        m_Position.x = m_CurX;
        m_Position.z = m_CurZ;

        m_Position.y = m_CurY;

        transform.localPosition = m_Position;
    }

    /// <summary>
    /// NPC锁点
    /// </summary>
    void LockNpc(NPCObject pNpcObject){
        m_LockNpc = pNpcObject;

        // Starting from the current local position makes the motion ease from where the object
        // already is rather than from zero.
        m_CurX = transform.localPosition.x;
        m_CurZ = transform.localPosition.z;

        // The direct call fills the target at once; the repeat then keeps it refreshed every 0.05
        // seconds.
        UpdataNpcPoint();

        // InvokeRepeating finds the method by its string name, so renaming UpdataNpcPoint without
        // this string stops the refresh.
        InvokeRepeating("UpdataNpcPoint", 0f, 0.05f);
    }

    /// <summary>
    /// Lock the player.
    /// </summary>
    void LockPlayer(){
        m_CurX = transform.localPosition.x;
        m_CurZ = transform.localPosition.z;

        InvokeRepeating("UpdateRolePoint", 0f, 0.05f);

        // Turns the layer index into a single-bit mask; index 8, for example, gives 256.
        m_RoadsizeLayer = 1 << LayerMask.NameToLayer("Roadsize");
    }

    /// <summary>
    /// NPC更新
    /// </summary>
    void UpdataNpcPoint(){
        m_TargetX = m_LockNpc.GetHorLen();
        m_TargetZ = m_LockNpc.GetVerLen();
    }

    void UpdateRolePoint()
    {
        m_LockPlayer = PlayerManager.GetPlayer();

        // With no player returned, the previous target stays, so the object keeps heading where it
        // last was sent.
        if (m_LockPlayer == null)
            return;
        
        m_TargetX = m_LockPlayer.CarBody.transform.localPosition.x;
        m_TargetZ = m_LockPlayer.CarBody.transform.localPosition.z;
    }
}
