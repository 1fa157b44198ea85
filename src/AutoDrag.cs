/*
 * Scrolls a UIPanel without stopping by moving its transform and clip offset together, every
 * frame, toward a far target. It can also fade out the Fade components under its Grid child. Start
 * caches the panel and calls SetValues, which computes the target, flips the speed for a leftward
 * direction, turns dragging on and collects the Fade components. Update then calls OnDrag each
 * frame while isDrag is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AutoDrag : MonoBehaviour {

	
	public int DragSpeed ;
	public float DragTime;
	public bool isDrag;

	public DragDirection Direction;

	private Vector3 m_TargetPos;
	private Vector2 m_TargetOffset;
	
	private UIPanel m_UIPanel;
	private Fade[] m_FadeArray ;
	// Use this for initialization
	void Start () {
		isDrag = false;
		m_UIPanel = this.GetComponent<UIPanel>();

		SetValues ();
	}
	
	// Update is called once per frame
	void Update () {

		if (isDrag) {
			
			OnDrag();
		}
		
	}
	
	private void SetValues(){
		
		//获取目标位置
		m_TargetPos = new Vector3 (100000,this.transform.localPosition.y ,0);
		// The clip offset heads the opposite way to the position. For example, when position x
		// rises by 5, clip offset x falls by 5.
		m_TargetOffset = new Vector2 (- m_TargetPos.x ,0);
		
		//左移时，更改 DragSpeed为负值
		if (Direction == DragDirection.Left) {
				// MoveTowards with a negative step moves away from its target, so a negative
				// DragSpeed sends the panel toward smaller x.
				DragSpeed = - DragSpeed ; 
				
			}
		isDrag = true;
		m_FadeArray = this.transform.FindChild("Grid").GetComponentsInChildren<Fade>();
	}
	
	
	//拖动
	private void OnDrag(){
		
		SpringPanel _spring = this.GetComponent<SpringPanel>();
		
		if(_spring!= null){
			
			// Any SpringPanel is removed on each drag step, so no spring animation competes with
			// the position set below.
			Destroy(_spring);
			
			}
		
		this.transform.localPosition = Vector3.MoveTowards (this.transform.localPosition,m_TargetPos,Time.deltaTime * DragSpeed);
		
		m_UIPanel.clipOffset = Vector2.MoveTowards (m_UIPanel.clipOffset, m_TargetOffset ,Time.deltaTime*DragSpeed);
		
		}
	
	//协同程序
	private IEnumerator Drag(){
		while (true) {
			if(isDrag) {
			
			OnDrag();
			yield return new WaitForSeconds(DragTime);
			}
			else {yield return null;}
			
			
		}
		
		}
	public void FadeOut(){
	
		// m_FadeArray is filled in SetValues from Start, so calling FadeOut before Start has run
		// meets a null array.
		foreach( Fade fadeobj in m_FadeArray){
		
			fadeobj.FadeOut();
		}
	
	}


}
