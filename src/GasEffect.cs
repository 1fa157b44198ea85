/*
 * Handles a gas station. It turns off the collider, passes the negated station value to the game
 * UI's Refuel, counts the station and advances to the next gas station.
 */
using UnityEngine;

public class GasEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        prop.GetComponent<BoxCollider>().enabled = false;

        // The collider is already off at this point, so during a die sprint the station is used up
        // without any effect.
        if (ItemManager.Instance.IsDieSprint)
        {
            return;
        }

        NormalPropBehaviour behaviour = prop.gameObject.GetComponent<NormalPropBehaviour>();
        int gas = behaviour.Prop;

        UIGame ui = UIManager.GetUI<UIGame>();
        ui.Refuel(-gas);

        GKInfo.AddGasStation();
        
        EndlessMgr.NextGasStation();
    }
}
