/*
 * Describes a scripted camera move, built either from XML or from a CgCameraAction row named by
 * the story action. On entry it turns off the normal camera follow and passes itself to
 * CgCamera.SetCameraPath. This exposes the speed and three transforms, and each transform is
 * looked up by name every time it is read. ActGameCamera turns the follow back on.
 */
using UnityEngine;

using System.Xml;
public class ActCgCamera :ActionBase
{
    private string movePath;
    private string lookAt;
    private string follow;
    public ActCgCamera(int pStoryId, int pIndex, XmlNode pNode)
    {
        movePath = XMLManager.GetStr(pNode, "movePath", string.Empty);
        lookAt = XMLManager.GetStr(pNode, "lookAt", string.Empty);
        speed = XMLManager.GetFloat(pNode, "speed", 1);
        // Read from the key "foollow", so the XML must use that exact key or follow stays empty.
        follow = XMLManager.GetStr(pNode, "foollow", string.Empty);
    }

    public ActCgCamera(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        CgCameraAction tmpCameraAction = CsvTable<CgCameraAction>.GetRow(pStoryAction.CgCamera);
        this.movePath = tmpCameraAction.movePath;
        this.lookAt = tmpCameraAction.lookAt;
        this.follow = tmpCameraAction.follow;
        this.speed = tmpCameraAction.speed;
    }

    public float speed { get; private set; }

    public override void EntryAction()
    {
        base.EntryAction();

        // Without the path point the step stops here: follow stays on and this method does not
        // finish the step.
        if(MovePathTransform==null)
        {
            ToolLog.LogError(LogUser.All, "can not find BirthTransform of " + movePath);
            return;
        }
        
        CamerFollow.SetEnable(false);
        CgCamera.Instance.SetCameraPath(this);
    }

    public Transform MovePathTransform
    {
        get
        {
            return CgPoint.GetPoint(movePath);
        }
    }

    public Transform LookAtTransform
    {
        get
        {
            Transform tmpCg = CGManager.GetTransform(lookAt);
            return tmpCg;
        }
    }

    public Transform FollowTransform
    {
        get
        {
            Transform tmpCg = CGManager.GetCGTransform(follow);
            return tmpCg;
        }
    }
}
