// Stand-in for HOTween's Tweener (Holoville.HOTween), written for this game: moves named fields or properties of one target (found by reflection).
using System;
using Holoville.HOTween.Core;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

		readonly object m_Target;
		readonly bool m_IsFrom;
		readonly EaseType m_Ease;
		readonly MemberInfo[] m_Members;
		readonly object[] m_EndVals;
		readonly bool[] m_Relatives;
		readonly object[] m_From;
		readonly object[] m_To;
		bool m_Started;

		public object target { get { return m_Target; } }

		internal Tweener(object p_target, float p_duration, TweenParms p_parms, bool p_isFrom)
		{
			m_Target = p_target;
			m_IsFrom = p_isFrom;
			m_Ease = p_parms.easeType;
			duration = p_duration;
			delay = p_parms.delay;
			m_Loops = p_parms.loops;
			loopType = p_parms.loopType;
			autoKill = p_parms.autoKill;
			onComplete = p_parms.onComplete;
			onCompleteWParms = p_parms.onCompleteWParms;
			onCompleteParms = p_parms.onCompleteParms;
			int n = p_parms.propNames.Count;
			m_Members = new MemberInfo[n];
			m_EndVals = p_parms.endVals.ToArray();
			m_Relatives = p_parms.relatives.ToArray();
			m_From = new object[n];
			m_To = new object[n];
			for (int i = 0; i < n; i++)
			{
				m_Members[i] = FindMember(p_target.GetType(), p_parms.propNames[i]);
				if (m_Members[i] == null) Debug.LogWarning("HOTween: " + p_target.GetType().Name + " has no field or property " + p_parms.propNames[i]);
			}
			if (p_isFrom) Apply(0f);
		}

		public Vector3 GetPointOnPath(float t)
		{
			Startup();
			foreach (object end in m_EndVals)
				if (end is PlugVector3Path path) return path.GetPoint(t);
			return Vector3.zero;
		}

		internal override bool IsTargetAlive()
		{
			return !(m_Target is UnityEngine.Object o) || o != null;
		}

		internal override void Apply(float p_loopTime)
		{
			Startup();
			float r = Ease.Apply(m_Ease, duration > 0 ? p_loopTime / duration : 1f);
			for (int i = 0; i < m_Members.Length; i++)
			{
				if (m_Members[i] == null) continue;
				if (m_EndVals[i] is PlugVector3Path path)
				{
					Vector3 point = path.GetPoint(r);
					SetValue(m_Members[i], point);
					Vector3 ahead = path.GetPoint(Math.Min(r + 0.001f, 1f));
					if (path.orientToPath && m_Target is Transform trans && ahead != point) trans.LookAt(ahead);
				}
				else SetValue(m_Members[i], Lerp(m_From[i], m_To[i], r));
			}
		}

		// Reads the start values when the tween first runs.
		void Startup()
		{
			if (m_Started) return;
			m_Started = true;
			for (int i = 0; i < m_Members.Length; i++)
			{
				if (m_Members[i] == null) continue;
				object current = GetValue(m_Members[i]);
				if (m_EndVals[i] is PlugVector3Path path)
				{
					path.Startup((Vector3)current);
					continue;
				}
				object end = m_EndVals[i];
				Type type = m_Members[i] is PropertyInfo p ? p.PropertyType : ((FieldInfo)m_Members[i]).FieldType;
				if (end is IConvertible && type.IsPrimitive) end = Convert.ChangeType(end, type);
				if (m_Relatives[i]) end = Add(current, end);
				m_From[i] = m_IsFrom ? end : current;
				m_To[i] = m_IsFrom ? current : end;
			}
		}

		static MemberInfo FindMember(Type p_type, string p_name)
		{
			for (Type t = p_type; t != null; t = t.BaseType)
			{
				MemberInfo m = (MemberInfo)t.GetProperty(p_name, Flags) ?? t.GetField(p_name, Flags);
				if (m != null) return m;
			}
			return null;
		}

		object GetValue(MemberInfo p_member)
		{
			return p_member is PropertyInfo p ? p.GetValue(m_Target) : ((FieldInfo)p_member).GetValue(m_Target);
		}

		void SetValue(MemberInfo p_member, object p_value)
		{
			if (p_member is PropertyInfo p) p.SetValue(m_Target, p_value);
			else ((FieldInfo)p_member).SetValue(m_Target, p_value);
		}

		static object Add(object a, object b)
		{
			switch (a)
			{
				case float f: return f + (float)b;
				case int i: return i + (int)b;
				case Vector2 v2: return v2 + (Vector2)b;
				case Vector3 v3: return v3 + (Vector3)b;
				default: return b;
			}
		}

		static object Lerp(object a, object b, float r)
		{
			switch (a)
			{
				case float f: return f + ((float)b - f) * r;
				case int i: return (int)Math.Round(i + ((int)b - i) * r);
				case Vector2 v2: return v2 + ((Vector2)b - v2) * r;
				case Vector3 v3: return v3 + ((Vector3)b - v3) * r;
				case Color c: return Color.Lerp(c, (Color)b, r);
				case Quaternion q:
					Quaternion e = (Quaternion)b;
					float s = q.x * e.x + q.y * e.y + q.z * e.z + q.w * e.w < 0 ? -1f : 1f;
					Quaternion m = new Quaternion(q.x + (s * e.x - q.x) * r, q.y + (s * e.y - q.y) * r, q.z + (s * e.z - q.z) * r, q.w + (s * e.w - q.w) * r);
					float len = MathF.Sqrt(m.x * m.x + m.y * m.y + m.z * m.z + m.w * m.w);
					return new Quaternion(m.x / len, m.y / len, m.z / len, m.w / len);
				default: return r < 1f ? a : b;
			}
		}
	}
}
