/*
 * A parameterless callback, named for the selection of an invite bar.
 */
using UnityEngine;

public delegate void InviteBarSelected();
