/*
 * Serializable pair of a buff id and its image name.
 */
using UnityEngine;

[System.Serializable]
public class BuffHintData
{	
    public int id;
    public string img;
}
