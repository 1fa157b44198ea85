/*
 * Declares a class with an empty constructor and no members.
 */
using UnityEngine;

public class GKDefine
{

    public GKDefine()
    {
       
    }
}
