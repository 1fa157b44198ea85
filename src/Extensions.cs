using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shorthand extensions for transforms, game objects and animations.
/// </summary>
public static class Extensions
{
	#region Transform extensions
	
	/// <summary>
	/// Sets the X position of a transform
	/// </summary>
	/// <param name='t'>
	/// T.
	/// </param>
	/// <param name='newX'>
	/// New x.
	/// </param>
	public static void SetPositionX(this Transform t, float newX)
	{
		// Works in world space; the other two axes keep their current values.
		t.position = new Vector3(newX, t.position.y, t.position.z);
	}
	
	/// <summary>
	/// Sets the Y position of a transform
	/// </summary>
	/// <param name='trans'>
	/// Trans.
	/// </param>
	/// <param name='newY'>
	/// New y.
	/// </param>
	public static void SetPositionY(this Transform t, float newY)
	{
		t.position = new Vector3(t.position.x, newY, t.position.z);
	}
	
	/// <summary>
	/// Sets the Z position of a transform
	/// </summary>
	/// <param name='trans'>
	/// Trans.
	/// </param>
	/// <param name='newZ'>
	/// New z.
	/// </param>
	public static void SetPositionZ(this Transform t, float newZ)
	{
		t.position = new Vector3(t.position.x, t.position.y, newZ);
	}
	
	/// <summary>
	/// Gets the X position of a transform
	/// </summary>
	/// <returns>
	/// The position x.
	/// </returns>
	/// <param name='t'>
	/// T.
	/// </param>
	public static float GetPositionX(this Transform t)
	{
		return t.position.x;
	}
	
	/// <summary>
	/// Gets the Y position of a transform
	/// </summary>
	/// <returns>
	/// The position y.
	/// </returns>
	/// <param name='t'>
	/// T.
	/// </param>
	public static float GetPositionY(this Transform t)
	{
		return t.position.y;
	}
	
	
	/// <summary>
	/// Gets the Z position of a transform
	/// </summary>
	/// <returns>
	/// The position z.
	/// </returns>
	/// <param name='t'>
	/// T.
	/// </param>
	public static float GetPositionZ(this Transform t)
	{
		return t.position.z;
	}
	#endregion
	
	#region GameObject extensions
	
	/// <summary>
	/// Determines whether a GameObject has a Rigidbody.
	/// </summary>
	/// <returns>
	/// <c>true</c> if GameObject has a Rigidbody; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='gobj'>
	/// Gameobject.
	/// </param>
	public static bool HasRigidbody(this GameObject gobj)
	{
		// Uses the legacy rigidbody shortcut property.
		return gobj.rigidbody != null;
	}
	
	/// <summary>
	/// Determines whether a GameObject has an animation.
	/// </summary>
	/// <returns>
	/// <c>true</c> if GameObject has an animation; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='gobj'>
	/// Gameobject.
	/// </param>
	public static bool HasAnimation(this GameObject gobj)
	{
		return gobj.animation != null;
	}

	#endregion
	
	#region Animation extensions
	
	/// <summary>
	/// Sets the speed of an animation
	/// </summary>
	/// <param name='anim'>
	/// Animation.
	/// </param>
	/// <param name='newSpeed'>
	/// New speed.
	/// </param>
	public static void SetSpeed(this Animation anim, float newSpeed)
	{
		// Changes only the default clip's state; other clips keep their speed.
		anim[anim.clip.name].speed = newSpeed;
	}

    /// <summary>
    /// 获取子Widget的组件
    /// </summary>
    public static T FindChildWidget<T>(this Transform trans, string name) where T : Component
    {
        // FindChild searches direct children only, not deeper descendants.
        Transform childObj = trans.FindChild(name);
        if(childObj== null)
        {
            return null;
        }

        return childObj.GetComponent<T>() ;
    }

    /// <summary>
    /// 获取名字包含sign的所有子物体
    /// </summary>
    public static void GetFuzzyChilds(this Transform trans, string sign, ref List<Transform> childs)
    {
        ToolDispose.GetFuzzyChilds(trans, sign, ref childs);
    }
	#endregion
}
