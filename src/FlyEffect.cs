/*
 * Singleton that pools CarFly motions and holds their shared tuning values. Awake publishes
 * instance, preloads preloadAmount flights and saves the test cube's start pose. Play gives a
 * transform to the first idle CarFly, adding one when all are busy. Update steps every pooled
 * flight. Space launches the hidden cube, and its finish callback hides it and restores the pose.
 */
using UnityEngine;
using System.Collections.Generic;

class FlyEffect : MonoBehaviour
{
    public static FlyEffect instance;
    public float upSpeed = 10;
    public float upacc = -5f;
    public float flySpeed = 0.1f;
    public float rotateSpeed = 720;
    public float lifeTime = 2;

    List<CarFly> flyes;

    public static int preloadAmount = 5;

    void Awake()
    {
        instance = this;
        flyes = new List<CarFly>(preloadAmount);
        for (int i = 0; i < preloadAmount; i++)
        {
            flyes.Add(new CarFly());
        }

        pos = cube.position;
        rotation = cube.rotation;

        cube.gameObject.SetActive(false);
    }

    CarFly FindFree()
    {
        // A flight becomes idle when its Stop runs, so finished entries are reused instead of
        // growing the list.
        CarFly fly = flyes.Find((one) => { return !one.isPlaying; });
        if (null == fly)
        {
            fly = new CarFly();
            flyes.Add(fly);
        }
        return fly;
    }

    public void Play(Transform model, System.Action died)
    {
        FindFree().Fly(model, died);
    }

    void Update()
    {
        for (int i = 0; i < flyes.Count; i++)
        {
            flyes[i].Update();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (!cube.gameObject.activeSelf)
            {
                cube.gameObject.SetActive(true);
                Play(cube, HideCube);
            }
        }
    }

    public Transform cube;
    Vector3 pos;
    Quaternion rotation;

    void HideCube()
    {
        cube.gameObject.SetActive(false);
        cube.position = pos;
        cube.rotation = rotation;
    }
}
