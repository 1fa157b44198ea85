/*
 * Player info screen holding the task UI. Showing and hiding both reset the view to Mission and
 * enter or leave the tutorial, and hiding also destroys the task rows so they are built again.
 */
using UnityEngine;

public class UIPlayerInfo : UIBase {
	public GameObject TaskUIObj;
	public TaskItemFatory taskItemFatory;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void OnLoad ()
	{
		base.OnLoad ();
	}

	public override void OnHide ()
	{
		base.OnHide ();
		TaskUIObj.SetActive(false);
		taskItemFatory.Clear();
		TaskMgr.Instance.taskView  = TaskView.Mission;
        Tutorial.instance.Leave(this);
	}

	public override void OnShow ()
	{
		base.OnShow ();
		TaskUIObj.SetActive(true);
		TaskMgr.Instance.taskView = TaskView.Mission;

        Tutorial.instance.Enter(this);
	}
}
