/*
 * Shows a friction effect where the car touches objects whose names start with RoadSide. Loaders,
 * flags and anchor transforms are static and indexed by side: 0 when the player's body direction
 * is -1 and 1 otherwise, so all instances share them. Leaving any RoadSide contact clears and
 * hides both sides.
 */
using System;
using UnityEngine;

public class WeaponEvent : MonoBehaviour
{
    private static FxLoder[] m_FxLoder = new FxLoder[2];
    private static bool[] show = new bool[2];
    private static Transform[] m_Transform = new Transform[2];

    private void OnCollisionEnter(Collision pCollision)
    {
        string name = pCollision.gameObject.name;
        if (name.StartsWith("RoadSide"))
        {
            global::PlayerObject player = PlayerManager.GetPlayer();
            if (player == null)
            {
                return;
            }
            if (player.GetBodyDirection() == -1)
            {
                // The side's anchor becomes this object's transform, which the effect is loaded
                // onto the first time.
                m_Transform[0] = transform;
                show[0] = true;
                ShowFrictionFx(0);
            }
            else
            {
                m_Transform[1] = transform;
                show[1] = true;
                ShowFrictionFx(1);
            }
        }
    }

    private void OnCollisionExit(Collision pCollision)
    {
        string name = pCollision.gameObject.name;
        if (name.StartsWith("RoadSide"))
        {
            show[0] = false;
            show[1] = false;
            HideFrictionFx(0);
            HideFrictionFx(1);
        }
    }

    public static void ShowFrictionFx(int direct)
    {
        if (show[direct])
        {
            // The first show loads the effect onto the stored transform, and later shows toggle it
            // off and on to restart it; an unflagged side does nothing.
            if (m_FxLoder[direct] == null)
            {
                m_FxLoder[direct] = new FxLoder();
                m_FxLoder[direct].LoadFx(3004, m_Transform[direct], true);
            }
            else
            {
                m_FxLoder[direct].SetFxObjActive(false);
                m_FxLoder[direct].SetFxObjActive(true);
            }
        }
    }

    public static void HideFrictionFx(int direct)
    {
        // Hiding a side that never loaded does nothing.
        if (m_FxLoder[direct] != null)
        {
            m_FxLoder[direct].SetFxObjActive(false);
        }
    }

    /// <summary>
    /// Loads the effect for a flagged side if it is not loaded yet, and hides it for unflagged sides.
    /// </summary>
    private void Update()
    {
        if (show[0])
        {
            if (m_FxLoder[0] == null) ShowFrictionFx(0);
        }
        else
        {
            HideFrictionFx(0);
        }
        if (show[1])
        {
            if (m_FxLoder[1] == null) ShowFrictionFx(1);
        }
        else
        {
            HideFrictionFx(1);
        }
    }
}
