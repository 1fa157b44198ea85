/*
 * An internal generic contract whose GetLv turns an int into a T.
 */
using UnityEngine;

interface IEnhance<T>
{
    T GetLv(int value);
}
