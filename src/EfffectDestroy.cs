/*
 * Destroys its own GameObject after DesTime seconds run down. With the default of 0, the object is
 * destroyed on its first Update.
 */
using UnityEngine;

public class EfffectDestroy : MonoBehaviour 
{
    public float DesTime = 0;

	void Start () 
	{
	}
	
	void Update () 
	{
        if(DesTime > 0)
        {
            DesTime -= Time.deltaTime;
        }

        if(DesTime <= 0)
        {
            Destroy(gameObject);
        }
	}
}
