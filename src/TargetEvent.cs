/*
 * When a MonsterBullet missile hits this lock target, it kills the missile, plays effect 3007 on
 * the target and hides the Quad child. It then schedules Kill through TimeManager, and Kill
 * destroys the target and removes that callback.
 */
using UnityEngine;

public class TargetEvent : MonoBehaviour {
	void OnCollisionEnter(Collision pCollision){
		if(pCollision.gameObject.tag.Equals("MonsterBullet"))
		{
			MissileMove go = pCollision.gameObject.GetComponent<MissileMove>() as MissileMove;
			if (go) {
					go.Kill ();
					FxLoder fx = new FxLoder ();
					fx.LoadFx (3007, transform, 1f, true);
					Transform quad = transform.FindChild ("Quad");
					if (quad) {
							quad.gameObject.SetActive (false);
					}
					TimeManager.AddTimeBack (Kill, 0f, 1.2f, 1);
			}
		}
	}

	void Kill(params object[] args){
		Destroy (gameObject);
		TimeManager.RemoveTimeBack (Kill);
	}
}
