/*
 * Moves a transform upward and sideways for a fixed time, then reports the end. Fly picks a
 * heading from the model's yaw plus a random offset of up to 60 degrees either way, and copies the
 * start speed from the FlyEffect singleton. Update, called by the owner each frame, rises with
 * that speed changed by the singleton's acceleration and drifts along the heading. After the
 * singleton's lifeTime it stops and calls the finished callback.
 */
using UnityEngine;

public class CarFly
{
    public bool isPlaying { get { return isEnable; } }

    bool isEnable;
    Transform trans;
    Vector3 pos;
    Vector3 flyDirection;
    static float eulerRange = 60;
    static float height = 2;
    float upSpeed = 10;
    int rotateDir;
    float time;

    System.Action finished;

    public void Fly(Transform model, System.Action finished)
    {
        trans = model;
        flyDirection = GetFlyDirection(model);

        isEnable = true;
        this.finished = finished;

        upSpeed = FlyEffect.instance.upSpeed;
    }

    public void Update()
    {
        if (isEnable)
        {
            pos = trans.position;

            //Up
            pos += Vector3.up * upSpeed * Time.deltaTime;
            upSpeed += FlyEffect.instance.upacc * Time.deltaTime;

            // The sideways step is a fixed amount per frame, not scaled by deltaTime.
            pos += flyDirection * FlyEffect.instance.flySpeed;
            trans.position = pos;

            time += Time.deltaTime;
            if (time >= FlyEffect.instance.lifeTime)
            {
                time = 0;
                // Stop runs before finished, so finished may start a new flight right away.
                Stop();
                if (null != finished)
                {
                    finished();
                }
            }
        }
    }

    Vector3 GetFlyDirection(Transform car)
    {
        Quaternion carEuler = car.rotation;
        Vector3 newEuler = car.eulerAngles;
        newEuler.y += Random.Range(-eulerRange, eulerRange);

        rotateDir = newEuler.y > 0 ? 1 : -1;

        return Quaternion.Euler(newEuler) * Vector3.forward;
    }

    public void Stop()
    {
        isEnable = false;
        time = 0;
    }
}
