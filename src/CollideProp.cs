/*
 * Forwards collisions with objects tagged Prop to PropEvent; other tags are ignored.
 */
using UnityEngine;

public class CollideProp : ICollide {
    public CollideProp() {
        
    }
    public void Collide(params object[] args) {
        Collision other = ((Collision)args[0]);
        if (other.gameObject.CompareTag("Prop")) {
            PropEvent.DoPropEvent(other.gameObject);
        }
    }
}
