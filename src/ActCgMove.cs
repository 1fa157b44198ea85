/*
 * Moves a CG object along a named path point, configured from XML or from a CgMoveAction row.
 * Entry finds the object by cgObjId, hands it this action, which exposes the path transform and
 * speed, and starts the move. DoFinish and OverGK both stop it.
 */
using UnityEngine;

using System.Xml;
public class ActCgMove : ActionBase
{
    private string movePath;
    public ActCgMove(int pStoryId, int pIndex, XmlNode pNode)
    {
        cgObjId = XMLManager.GetStr(pNode, "cgObjId", string.Empty);
        movePath = XMLManager.GetStr(pNode, "movePath", string.Empty);
        speed = XMLManager.GetFloat(pNode, "speed", 1);
    }

    public ActCgMove(int pStoryId, int pIndex,StoryAction pStoryAction,ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        CgMoveAction tmpMove = CsvTable<CgMoveAction>.GetRow(pStoryAction.CgMove);
        this.cgObjId = tmpMove.cgObjId;
        this.movePath = tmpMove.movePath;
        this.speed = tmpMove.speed;
    }

    public string cgObjId { get; private set; }

    public float speed { get; private set; }

    public override void EntryAction()
    {
        base.EntryAction();
        CgObject tmpCg = CGManager.GetCGObject(this.cgObjId);
        // A missing object is only logged; the move never starts.
        if(tmpCg==null)
        {
            Debug.Log("_cgObj is null! " + "this.cgObjId=" + this.cgObjId);
            return;
        }
        tmpCg.SetAnimPathObj(this);
        tmpCg.StartMove();
    }

    public Transform MovePathTransform
    {
        get
        {
            return CgPoint.GetPoint(movePath);
        }
    }

    public override void DoFinish()
    {
        OverGK();
    }

    /// <summary>
    /// Looks the object up again by id, so a stop after the object was deleted does nothing.
    /// </summary>
    public override void OverGK()
    {
        CgObject tmpCg = CGManager.GetCGObject(this.cgObjId);
        if (tmpCg != null)
        {
            tmpCg.StopMove();
        }
    }
}
