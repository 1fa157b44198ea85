/*
 * Component exposing JumpHeight and JumpSpeed as inspector values; its Start and Update have empty
 * bodies.
 */
using UnityEngine;

public class CarJump : MonoBehaviour
{

    public CarJump()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public float JumpHeight = 10;

    public float JumpSpeed = 5;
}
