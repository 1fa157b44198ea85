/*
 * Adds the behaviour component matching a handle type to a prop object and returns it. Noraml,
 * Coin and RandomBox each get their own class, and any other value adds nothing and returns null.
 */
using UnityEngine;

public class PropBehaviourFactory
{

    public PropBehaviourFactory()
    {
    }

    public static PropBehaviour AddComponent(GameObject prop, HandleType type)
    {
        PropBehaviour behavior = null;
        switch (type)
        {
            case HandleType.Noraml:
                behavior = prop.AddComponent<NormalPropBehaviour>();
                break;
            case HandleType.Coin:
                behavior = prop.AddComponent<CoinBehavior>();
                break;
            case HandleType.RandomBox:
                behavior = prop.AddComponent<RandomBoxBehaviour>();
                break;
        }
        return behavior;
    }
}
