/*
 * Turns a section's configuration into transforms: a link point under a root created from the
 * previous link point, and point objects whose world positions become the movement path. It also
 * holds NPC distance helpers that pick the NPC further along and find the section a given distance
 * ahead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 型路配置解释器
/// </summary>
public class SectionDispose
{
    public static readonly int AreaX = 2000;
    public static readonly int AreaZ = 2000;
    public static Vector3 StartPoint = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// 建立连接点
    /// </summary>
    /// <param name="pLastPoint"></param>
    /// <param name="pSectionData"></param>
    public static Transform CreateLinkPoint(Transform pLastPoint, SectionData pSectionData)
    {
        Transform _pointTransform = SectionMgr.CreateSectionRoot(pLastPoint); //挂点根节点
        // The root takes the section's uniform scale while the link child keeps unit scale, so the
        // link position is scaled by scaleX through its parent.
        _pointTransform.transform.localScale = new Vector3(pSectionData.scaleX, pSectionData.scaleX, pSectionData.scaleX);
        Transform _child = (new GameObject("roadLink")).transform;
        _child.transform.parent = _pointTransform;

        _child.transform.localPosition = pSectionData.linkPosition;
        _child.transform.localRotation = Quaternion.Euler(pSectionData.linkAngle);
        _child.transform.localScale = Vector3.one;
        return _child;
    }

    public static Vector3[] CreatePoints(Transform pBrotherTm, SectionData pSectionData)
    {
        GameObject _mGameObj = VOFrame.CreatePoints(pBrotherTm);
        List<Vector3> _array = pSectionData.pointList;
        List<Vector3> _prePoints = new List<Vector3>();
        GameObject _cObj = null;
        Vector3 _vpos;
        foreach (Vector3 _pv3 in _array)
        {
            _cObj = new GameObject("point");
            _cObj.transform.parent = _mGameObj.transform;
            _cObj.transform.localScale = Vector3.one;
            _vpos = _pv3;
            // Only x is scaled: a point (2, 0, 5) with scaleX 1.5 gets local position (3, 0, 5),
            // and its resulting world position is what the path uses.
            _vpos.x = _vpos.x * pSectionData.scaleX;
            _cObj.transform.localPosition = _vpos;
            _prePoints.Add(_cObj.transform.position);
        }
        return _prePoints.ToArray();
    }

    ///--------------------------------
    /// 输出较远位置的NPC信息
    ///--------------------------------

    public static NPCObject FarNpc(NPCObject pNpc_1, NPCObject pNpc_2)
    {
        // The higher section index wins first; on an equal index the larger GetPosition wins, and
        // a full tie returns pNpc_1.
        if (pNpc_1.moveSection.SectionIndex > pNpc_2.moveSection.SectionIndex)
        {
            return pNpc_1;
        }
        else if (pNpc_1.moveSection.SectionIndex < pNpc_2.moveSection.SectionIndex)
        {
            return pNpc_2;
        }

        if (pNpc_1.GetPosition() >= pNpc_2.GetPosition())
        {
            return pNpc_1;
        }

        return pNpc_2;
    }

    public static MoveSection CreateFarMSectionOf(MoveSection pMoveSection, float pCurLen, ref float pLen)
    {
        // With section length 100 and pCurLen 70, a pLen of 20 fits, so pLen becomes 90 and a copy
        // is returned; a pLen of 50 spills 20 past the end, so pLen becomes 20 and a new
        // MoveSection on the same index is built; a spill of 200 or more returns null.
        float _sLen = pMoveSection.GetSectionLenght() - pCurLen - pLen;
        if (_sLen >= 0)
        {
            pLen += pCurLen;
            return pMoveSection.Copy();
        }

        float _tLen = pLen - (pMoveSection.GetSectionLenght() - pCurLen);
        if (_tLen >= 200f) return null;

        pLen = _tLen;
        int index = pMoveSection.SectionIndex;
        return new MoveSection(index, pMoveSection.LinkTm, true);
    }
}
