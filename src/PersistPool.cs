/*
 * Pool of prefab instances created as children of one parent. Generate returns the first inactive
 * instance, or instantiates a new one when none is free. OnDisable deactivates every instance,
 * which returns them all to the pool. Destroy destroys them and empties the list. An instance
 * counts as free only by being inactive, so callers release an item by deactivating its
 * GameObject.
 */
using UnityEngine;

public class PersistPool<T> where T : UnityEngine.Component    
{
    BetterList<T> instances;
    public GameObject parent;    
    public GameObject prefab;

    public PersistPool(GameObject prefab, GameObject parent)
    {
        instances = new BetterList<T>();

        this.parent = parent;
        this.prefab = prefab;
    }

    // 无可用则创建
    public T Generate(bool isActive = true)
    { 
        T T_Node;
        int availableNum = -1;

        // Scans in creation order, so the earliest inactive instance is reused first.
        for (int i = 0;  i < instances.size;  i++)
        { 
            T t = instances[i];

            if (!t.gameObject.activeSelf)
            {
                availableNum = i;
                break;
            } 
        }

        if (availableNum >= 0)
        {
            T_Node = instances[availableNum];
        }
        else 
        { 
            // New instances stay in the list until Destroy, so the pool only grows to the largest
            // number in use at one time.
            GameObject go = NGUITools.AddChild(parent, prefab); 
            T newNode = go.GetComponent<T>(); 

            instances.Add(newNode);
            T_Node = newNode;
        }

        // With isActive false, the returned item is still inactive, so the next Generate can
        // return that same instance again.
        if (isActive)
        {
            T_Node.gameObject.SetActive(true);
        }
        return T_Node;
    }

    public void OnDisable()
    {
        for (int i = 0; i < instances.size; i++)
        {
            T t = instances[i];
            t.gameObject.SetActive(false);
        }
    }

    public void Destroy()
    {
        for (int i = 0; i < instances.size; i++)
        {
            T t = instances[i];
            UnityEngine.Object.Destroy(t.gameObject);
        }
        instances.Clear();
    } 
}
