/*
 * Holds references to left and right buttons; Start, Update and the OnLeft, OnRight and OnLevel
 * handlers all have empty bodies.
 */
using UnityEngine;

public class CarCtl : MonoBehaviour
{

    public UIButton leftBtn;
    public UIButton rightBtn;


    public CarCtl()
    {
    }

    void Start()
    {
      
    }

    void Update()
    {
      
    }

    public void OnLeft()
    {
    }

    public void OnRight()
    {
    }

    public void OnLevel()
    {
    }
}
