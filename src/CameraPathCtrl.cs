/*
 * Runs a camera path animation as a cut-scene: Play blocks attacks, unlocks the boss's horizontal
 * movement and pauses the current weapon's fire. OnFinish reverses this, snapping and locking the
 * camera follow and resuming fire half a second later.
 */
using UnityEngine;
using System.Collections;

public class CameraPathCtrl : MonoBehaviour
{

	public CameraPathAnimator m_Animator;
    public bool  CanAttack=false;
    public MonsterObject Boss = null;
	public CameraPathCtrl ()
	{
	}
 
    void Start()
    {
        CanAttack = false;
    }

	public void Play()
	{
        CanAttack = false;
        Boss.SetLockHorMove(false);
      
		ShootManager.Instance.StopPlayerShoot(Save.GetWeaponSaveData().CurrentId);

		m_Animator.Play();
	}
	
    public void OnFinish()
    {
        CanAttack = true;
        CamerFollow.FitFollowNow();
        CamerFollow.LockCameraFollow();

        // The coroutine is started by its name string, so renaming PlayerAttack silently stops it
        // from running.
        StartCoroutine("PlayerAttack");

        Boss.SetLockHorMove(true);
    }

    public IEnumerator PlayerAttack()
    {
        yield return new WaitForSeconds(0.5f);
        ShootManager.Instance.ContinuePlayerShoot(Save.GetWeaponSaveData().CurrentId);
    }

}
