// Stand-in for HOTween's PlugVector3Path (Holoville.HOTween.Plugins), written for this game: a Vector3 path (straight or curved) that a tween moves along at even speed.
using System;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path : ABSTweenPlugin
	{
		const int Steps = 10;

		readonly Vector3[] m_Path;
		readonly bool m_IsRelative;
		readonly PathType m_PathType;
		internal bool orientToPath;
		Vector3[] m_Points = new Vector3[0];
		float[] m_Lengths;

		public PlugVector3Path(Vector3[] p_path, PathType p_type) : this(p_path, false, p_type)
		{
		}

		public PlugVector3Path(Vector3[] p_path, bool p_isRelative, PathType p_type)
		{
			m_Path = p_path;
			m_IsRelative = p_isRelative;
			m_PathType = p_type;
		}

		public PlugVector3Path OrientToPath()
		{
			orientToPath = true;
			return this;
		}

		// Fixes the points (a relative path is moved so that its first point is the start value, as HOTween
		// does) and measures the path.
		internal void Startup(Vector3 p_start)
		{
			m_Points = new Vector3[m_Path.Length];
			for (int i = 0; i < m_Path.Length; i++) m_Points[i] = m_IsRelative ? p_start + m_Path[i] - m_Path[0] : m_Path[i];
			int samples = Math.Max(m_Points.Length - 1, 0) * Steps;
			m_Lengths = new float[samples + 1];
			for (int k = 1; k <= samples; k++)
				m_Lengths[k] = m_Lengths[k - 1] + Vector3.Distance(Raw((k - 1) / (float)Steps), Raw(k / (float)Steps));
		}

		// The point at fraction t (0..1) of the path's length.
		internal Vector3 GetPoint(float t)
		{
			if (m_Points.Length < 2) return m_Points.Length == 1 ? m_Points[0] : Vector3.zero;
			int last = m_Lengths.Length - 1;
			float target = Math.Clamp(t, 0f, 1f) * m_Lengths[last];
			int k = 0;
			while (k < last - 1 && m_Lengths[k + 1] < target) k++;
			float seg = m_Lengths[k + 1] - m_Lengths[k];
			float frac = seg > 0 ? (target - m_Lengths[k]) / seg : 0f;
			return Raw((k + frac) / Steps);
		}

		// The point at s (0..points-1): segment floor(s), a straight line or a Catmull-Rom curve through the points.
		Vector3 Raw(float s)
		{
			int i = Math.Min((int)s, m_Points.Length - 2);
			float u = s - i;
			Vector3 p1 = m_Points[i], p2 = m_Points[i + 1];
			if (m_PathType == PathType.Linear) return Vector3.Lerp(p1, p2, u);
			Vector3 p0 = m_Points[Math.Max(i - 1, 0)], p3 = m_Points[Math.Min(i + 2, m_Points.Length - 1)];
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
		}
	}
}

namespace Holoville.HOTween.Plugins.Core
{
	// The kind of value a tween can be given in place of an end value.
	public abstract class ABSTweenPlugin
	{
	}
}
