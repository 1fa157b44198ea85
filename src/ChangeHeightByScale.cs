/*
 * Each frame while isRunning is set, this object's world Y becomes the root transform's X scale
 * times baseHeight, and X and Z are kept. For example, root scale 2 with baseHeight 1.5 gives Y =
 * 3.
 */
using UnityEngine;

public class ChangeHeightByScale : MonoBehaviour
{
    public bool isRunning = false;
    public float baseHeight = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning)
        {
            float scale = transform.root.localScale.x;

            float nHeight = scale * baseHeight;
            Vector3 launchPosition = transform.position;
            launchPosition = new Vector3(launchPosition.x, nHeight, launchPosition.z);
            transform.position = launchPosition;
        }
    }
}
