/*
 * Declares an empty class that holds no fields, properties or methods.
 */
using UnityEngine;

public class JinJiCondition
{
}
