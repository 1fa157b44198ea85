/*
 * Stores a racer id and registers an empty click handler on its own object.
 */
using UnityEngine;
using UnityEngine.UI;
public class FriendAdd : MonoBehaviour
{
    public int racerId;
    // Use this for initialization
    private void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick += (GameObject obj) =>
        {
        };
    }
}
