/*
 * Each frame copies the hierarchy root's world y onto this object, leaving its own x and z.
 */
using UnityEngine;

public class KeepPositionSteady : MonoBehaviour
{
    void Start ()
    {
        
    }
    
    void Update ()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x,
                                                    gameObject.transform.root.position.y,
                                                    gameObject.transform.position.z);
    }


}
