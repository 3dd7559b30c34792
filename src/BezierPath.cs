using UnityEngine;

// This Class handles a Bezier curve through its control points, sampled into a table of points
public class BezierPath : MonoBehaviour
{
	#region Inspector Vars
	// Children of this path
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

		for(int step = 0; step <= m_Resolution; ++step)
		{
			// De Casteljau: lerp between neighbours until one point is left
			Vector3[] points = System.Array.ConvertAll(m_ControlPoints, point => point.localPosition);

			for(int count = points.Length - 1; count > 0; --count)
			{
				for(int i = 0; i < count; ++i)
				{
					points[i] = points[i] + (points[i + 1] - points[i]) * ((float)step / m_Resolution);
				}
			}

			m_Points[step] = points[0];
		}
	}

	// Ratio 0 is the first control point, 1 the last
	public Vector3 GetPointOnPath(float ratio, Space space)
	{
		float index = Mathf.Lerp(0.0f, m_Resolution, ratio);
		int   i     = System.Math.Min((int)index, m_Resolution - 1);
		Vector3 point = m_Points[i] + (m_Points[i + 1] - m_Points[i]) * (index - i);

		return space == Space.World ? transform.TransformPoint(point) : point;
	}
	#endregion
}
