/*
 * A callback given a GameObject and an object array of arguments.
 */
using UnityEngine;

public delegate void ResourceLoadHandle(GameObject pGameObject, object[] pArgs);
