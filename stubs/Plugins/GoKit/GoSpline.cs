// Stands in for the GoKit tween library (not in the tree): GoSpline, a path through a list of nodes.
using System;
using UnityEngine;

/// <summary>
/// A path through nodes; its form follows the node count: 2 nodes a straight line, 3 a quadratic and 4 a cubic
/// Bezier curve (the middle nodes are control points), 5 or more a Catmull-Rom spline, which runs from the
/// second node to the last but one (the first and last nodes only shape its ends). Points are taken at equal
/// distances along the path, so a tween along it moves at an even speed.
/// </summary>
public class GoSpline
{
	const int SamplesPerSegment = 64;

	readonly Vector3[] _nodes;
	readonly GoSplineType _splineType;
	float[] _distances;
	float _pathLength;

	public GoSpline(Vector3[] nodes)
	{
		if (nodes == null || nodes.Length == 0)
			throw new ArgumentException("GoSpline needs at least one node", "nodes");
		_nodes = (Vector3[])nodes.Clone();
		if (_nodes.Length == 3)
			_splineType = GoSplineType.QuadraticBezier;
		else if (_nodes.Length == 4)
			_splineType = GoSplineType.CubicBezier;
		else if (_nodes.Length >= 5)
			_splineType = GoSplineType.CatmullRom;
		else
			_splineType = GoSplineType.StraightLine;
	}

	/// <summary>Measures the path; done on first use, and again only if called.</summary>
	internal void buildPath()
	{
		if (_distances != null)
			return;
		int samples = SegmentCount * SamplesPerSegment;
		_distances = new float[samples + 1];
		var previous = RawPoint(0f);
		for (int i = 1; i <= samples; i++)
		{
			var point = RawPoint((float)i / samples);
			_distances[i] = _distances[i - 1] + Vector3.Distance(previous, point);
			previous = point;
		}
		_pathLength = _distances[samples];
	}

	/// <summary>The point at the given fraction (0 to 1) of the path's length.</summary>
	internal Vector3 getPointOnPath(float t)
	{
		buildPath();
		t = Mathf.Clamp01(t);
		if (_pathLength <= 0f)
			return RawPoint(t);
		float distance = t * _pathLength;
		int low = 0;
		int high = _distances.Length - 1;
		while (high - low > 1)
		{
			int middle = (low + high) / 2;
			if (_distances[middle] < distance)
				low = middle;
			else
				high = middle;
		}
		float span = _distances[high] - _distances[low];
		float fraction = span > 0f ? (distance - _distances[low]) / span : 0f;
		int samples = _distances.Length - 1;
		return RawPoint((low + fraction) / samples);
	}

	int SegmentCount
	{
		get
		{
			switch (_splineType)
			{
				case GoSplineType.CatmullRom: return _nodes.Length - 3;
				case GoSplineType.StraightLine: return Math.Max(1, _nodes.Length - 1);
				default: return 1;
			}
		}
	}

	/// <summary>The point at parameter u (0 to 1) of the curve's own parametrisation.</summary>
	Vector3 RawPoint(float u)
	{
		u = Mathf.Clamp01(u);
		var n = _nodes;
		switch (_splineType)
		{
			case GoSplineType.QuadraticBezier:
			{
				float v = 1f - u;
				return n[0] * (v * v) + n[1] * (2f * v * u) + n[2] * (u * u);
			}
			case GoSplineType.CubicBezier:
			{
				float v = 1f - u;
				return n[0] * (v * v * v) + n[1] * (3f * v * v * u) + n[2] * (3f * v * u * u) + n[3] * (u * u * u);
			}
			case GoSplineType.CatmullRom:
			{
				int segments = n.Length - 3;
				float s = u * segments;
				int i = Math.Min((int)s, segments - 1);
				float l = s - i;
				var p0 = n[i];
				var p1 = n[i + 1];
				var p2 = n[i + 2];
				var p3 = n[i + 3];
				return 0.5f * (2f * p1
					+ (p2 - p0) * l
					+ (2f * p0 - 5f * p1 + 4f * p2 - p3) * (l * l)
					+ (3f * p1 - p0 - 3f * p2 + p3) * (l * l * l));
			}
			default:
			{
				if (n.Length == 1)
					return n[0];
				float s = u * (n.Length - 1);
				int i = Math.Min((int)s, n.Length - 2);
				return n[i] + (n[i + 1] - n[i]) * (s - i);
			}
		}
	}
}
