/*
 * Creates a primitive cube named after the buff id and tagged Buff, placed along z by its index.
 */
using UnityEngine;

public class BuffObject
{
    public int BuffId;

    private GameObject m_BuffModel;

    private CarMove m_CarMove;

    public BuffObject(int pBuffId,int i)
    {
        BuffId = pBuffId;
        CreateBuff(pBuffId, i);
    }

    public void CreateBuff(int pBuffId,int i)
    {
        GameObject mBuff = GameObject.CreatePrimitive(PrimitiveType.Cube);
        mBuff.name = pBuffId.ToString();
        mBuff.tag = "Buff";
        // Cubes sit at x 0 and y 1, spaced 50 apart along z: index 0 gives z 50 and index 2 gives
        // z 150.
        mBuff.transform.position = new Vector3(0f, 1,50+50*i);
    }
}
