/*
 * A reward item id and the cup level that grants it.
 */
using UnityEngine;

public class DropItem
{
    public int id;
    public int cup;

}
