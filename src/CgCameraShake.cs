/*
 * Shakes a camera for a set time through a ScreenShake component, then removes the component and
 * calls a callback. All state is static, so only one shake is tracked. A new StartShake replaces
 * the stored camera and handle.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CgCameraShake
{
    private static Quaternion m_StartRo;
    private static GameObject m_Camera;
    private static TimerEndHandle Handle;
    private static ScreenShake m_ScreenShake;
 
    public static void StartShake(Transform pTrans, float pAnimTime, TimerEndHandle pHandle)
    {
        m_Camera = pTrans.gameObject;
        Handle = pHandle;

        m_ScreenShake = m_Camera.GetComponent<ScreenShake>();
        // shakeTime is set only when the component is new. A reused one keeps its old shakeTime,
        // while the reset still waits pAnimTime.
        if (m_ScreenShake == null)
        {
            ScreenShake shake = m_Camera.AddComponent<ScreenShake>();
            shake.cam = Camera.main.camera;
            shake.shakeTime = pAnimTime;
            m_ScreenShake = shake;
        }
        ScreenShake.isshakeCamera = true;
        // The coroutine runs on the ScreenShake component. A StopShake before it finishes destroys
        // that component and stops the coroutine, so Handle is not called.
        m_ScreenShake.StartCoroutine(ResetCameraPos(pAnimTime));
    }

    private static IEnumerator ResetCameraPos(float pAnimTime)
    {
        yield return new WaitForSeconds(pAnimTime);

        StopShake();

        if (Handle != null)
            Handle();
    }

    public static void StopShake()
    {
        if (m_Camera)
        {
            m_ScreenShake = m_Camera.GetComponent<ScreenShake>();
            if (m_ScreenShake)
            {
                ScreenShake.isshakeCamera = false;
                GameObject.Destroy(m_Camera.GetComponent<ScreenShake>());
            }
        }
    }
}
