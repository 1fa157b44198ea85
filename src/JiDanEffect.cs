/*
 * While the player drifts, spawns a pooled sprite at the car's screen position every interval
 * seconds and tweens it to a fixed UI target, hiding it when it arrives.
 */
using Holoville.HOTween;
using UnityEngine;

public class JiDanEffect
{
    public float durationPer1000Px = 0.6f;
    
    PersistPool<Transform> pool;
    PlayerObject player;

    Transform car;
    float interval;
    float next;
    Vector3[] path;

    public JiDanEffect(GameObject prefab, GameObject parent,Vector3 target ,float interval = 0.2f)
    {
        pool = new PersistPool<Transform>(prefab, parent);
        this.interval = interval;

        path = new Vector3[3];
        path[2] = target;
        player = PlayerManager.GetPlayer();
    }

    public void Update()
    {
        if (player.inDrift && Time.time > next)
        {
            // next advances before the car check, so frames without a car body also wait a full
            // interval.
            next = Time.time + interval;

            if (player.CarBody == null)
            {
                return;
            }
            if (car == null)
            {
                car = player.CarBody.transform;
            }

            Vector3 viewportToCar = Camera.main.WorldToViewportPoint(car.position);
            viewportToCar.x += -0.5f;
            viewportToCar.y += -0.5f;
            // The viewport point is shifted to a centre origin, then scaled to UI pixels: x 0.75
            // with width 1280 gives 320.
            viewportToCar.x *= UIGlobal.Width;
            viewportToCar.y *= UIGlobal.height;
            path[0] = viewportToCar;
            viewportToCar.z = 0;
            Transform item = pool.Generate(true);

            item.localPosition = viewportToCar;

            float distance = Vector3.Distance(viewportToCar, path[2]);
            // Duration is distance/100 times durationPer1000Px: 500 units at 0.6 gives 3 seconds.
            HOTween.To(item, distance/100*durationPer1000Px, new TweenParms().Prop("localPosition", path[2]).Ease(EaseType.EaseInCubic)
                .OnComplete(Complete, item));
        }
    }


    void Complete(TweenEvent data)
    {
        Transform obj = ((object[]) data.parms)[0] as Transform;
        obj.gameObject.SetActive(false);
    }

    public void Clear()
    {
        pool.OnDisable();
        pool.Destroy();
    }
}
