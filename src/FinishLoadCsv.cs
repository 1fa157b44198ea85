/*
 * A parameterless callback, named for when CSV loading finishes.
 */
using UnityEngine;

public delegate void FinishLoadCsv();
