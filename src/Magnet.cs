/*
 * Applies the magnet buff. OnStart sets isMagnet and enables a child named magnet under the car
 * body, creating it on first use as the trigger box that IAttract reacts to. OnEnd clears the flag
 * and deactivates that child.
 */
using UnityEngine;

public class Magnet : BuffEffect
{
    public GameObject m_PlayerCar;

    public Magnet()
    {
        m_PlayerCar = PlayerManager.GetPlayer().CarBody;
    }

    public override void OnStart()
    {
        BuffManager.Instnace.isMagnet = true;

        Transform tf = ToolDispose.GetChild(m_PlayerCar.transform, "magnet");
        if (tf == null)
        {
            GameObject magnetObj = new GameObject();
            magnetObj.transform.parent = m_PlayerCar.transform;
            
            magnetObj.transform.localPosition = Vector3.zero;
            magnetObj.transform.rotation = m_PlayerCar.transform.rotation;
            magnetObj.transform.localScale = Vector3.one;
            magnetObj.layer = LayerMask.NameToLayer("Magnet");
            magnetObj.name = "magnet";
            // The object stays inactive while its collider is configured, and KeepPositionSteady
            // then holds it at the root's height.
            magnetObj.SetActive(false);
            BoxCollider boxCol = magnetObj.AddComponent<BoxCollider>();
            // The trigger is 20 wide, 1 high and 8 deep, centred 0.7 up and 4 ahead, so it spans
            // local z 0 to 8.
            boxCol.size = new Vector3(20f, 1f, 8f);
            boxCol.center = new Vector3(0f, 0.7f, 4f);
            boxCol.isTrigger = true;
            magnetObj.SetActive(true);

            magnetObj.AddComponent<KeepPositionSteady>();
        }
        else
        {
            tf.gameObject.SetActive(true);
        }
    }

    public override void OnEnd()
    {
        BuffManager.Instnace.isMagnet = false;

        if (m_PlayerCar == null)
        {
            return;
        }

        Transform magnet_TF = ToolDispose.GetChild(m_PlayerCar.transform, "magnet");
        if (magnet_TF != null)
        { 
            magnet_TF.gameObject.SetActive(false);
        }
    }


}
