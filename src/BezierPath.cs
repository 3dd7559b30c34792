using UnityEngine;

// This Class handles a Bezier curve through its control points, sampled into a table of points
public class BezierPath : MonoBehaviour
{
	#region Inspector Vars
	// Children of this path, so their local positions are in the path's own space
	[SerializeField] private Transform[] m_ControlPoints = null;

	[SerializeField] [Space]
	private int m_Resolution = 32;
	#endregion

	#region Member Vars
	private Vector3[] m_Points = null;
	#endregion

	#region Public Functions
	public void PreCalculatePoints()
	{
		m_Points = new Vector3[m_Resolution + 1];

		for(int i = 0; i <= m_Resolution; ++i)
		{
			m_Points[i] = CalculatePoint((float)i / m_Resolution);
		}
	}

	/// <summary>
	/// Ratio 0 is the first control point and 1 the last. Needs PreCalculatePoints first.
	/// </summary>
	public Vector3 GetPointOnPath(float ratio, Space space)
	{
		float index = Mathf.Lerp(0.0f, m_Resolution, ratio);
		int   i     = System.Math.Min((int)index, m_Resolution - 1);

		Vector3 a = m_Points[i];
		Vector3 b = m_Points[i + 1];
		Vector3 point = a + (b - a) * (index - i);

		return space == Space.World ? transform.TransformPoint(point) : point;
	}
	#endregion

	#region Helper Functions
	// De Casteljau: lerp between neighbours until one point is left
	private Vector3 CalculatePoint(float t)
	{
		Vector3[] points = new Vector3[m_ControlPoints.Length];

		for(int i = 0; i < points.Length; ++i)
		{
			points[i] = m_ControlPoints[i].localPosition;
		}

		for(int count = points.Length - 1; count > 0; --count)
		{
			for(int i = 0; i < count; ++i)
			{
				points[i] = points[i] + (points[i + 1] - points[i]) * t;
			}
		}

		return points[0];
	}
	#endregion
}
