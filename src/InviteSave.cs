/*
 * Save data holding a string-keyed dictionary of integer values.
 */
using System.Collections.Generic;
using UnityEngine;

public class InviteSave : SaveBase
{
    public Dictionary<string, int> dic;
}
