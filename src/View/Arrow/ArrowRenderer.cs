/*
 * Draws an arched arrow between two points using segment objects pooled once in Start, so Start
 * must run before Draw. Draw samples a parabola into curvePoints, walks it by arc length and
 * places a segment every segmentSpacing until the pool runs out. It then hides the unused segments
 * and turns the head along the last chord, snapped to 45 degrees. Clear hides all of them.
 */
using System.Collections.Generic;
using Map.Locations.Grid.Locations.Grid;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Serialization;
using Utils;

namespace View.Arrow
{
	public class ArrowRenderer : Singleton<ArrowRenderer>
	{
		[SerializeField] private int poolSize = 64;
		[SerializeField] private Transform segmentPrefab;
		[SerializeField] private float segmentSpacing = 0.15f;
		[SerializeField] private int curveResolution = 40;
		[SerializeField] private float arcHeight = 2f;
		[SerializeField] private Transform head;
		[SerializeField] private float extraRotation;

		private readonly List<Transform> segments = new();
		private readonly List<Vector2> curvePoints = new();

		void Start()
		{
			for (int i = 0; i < poolSize; i++)
			{
				var seg = Instantiate(segmentPrefab, transform);
				seg.gameObject.SetActive(false);
				segments.Add(seg);
			}
		}

		private float QuantizeAngle(float angle, int steps)
		{
			// With steps 8 the step is 45, so an angle of 100 becomes Round(2.22) * 45 = 90.
			float stepSize = 360f / steps;
			return Mathf.Round(angle / stepSize) * stepSize;
		}

		/// <summary>
		/// Lays the arc (a parabola arcHeight high) into curvePoints, stands the segments every
		/// segmentSpacing along it, hides the rest, and turns the head at the end along the arc.
		/// </summary>
		public void Draw(Vector2 from, Vector2 to)
		{
			curvePoints.Clear();
			for (int i = 0; i < curveResolution; i++)
			{
				float t = i / (curveResolution - 1f);
				// 4 * arcHeight * t * (1 - t) is zero at both ends and arcHeight at t = 0.5, so
				// with arcHeight 2 the middle sits 2 above the straight line.
				curvePoints.Add(Vector2.Lerp(from, to, t) + Vector2.up * (4f * arcHeight * t * (1f - t)));
			}

			// next: arc length of the next segment; walked: arc length up to point i - 1.
			int used = 0;
			float next = segmentSpacing, walked = 0f;
			for (int i = 1; i < curvePoints.Count; i++)
			{
				var a = curvePoints[i - 1];
				var b = curvePoints[i];
				float length = Vector2.Distance(a, b);
				// A chord longer than segmentSpacing gets several segments. Once the pool is used
				// up, placing stops and the arrow ends short of the target.
				for (; used < segments.Count && next <= walked + length; used++, next += segmentSpacing)
				{
					segments[used].position = Vector2.Lerp(a, b, (next - walked) / length);
					segments[used].gameObject.SetActive(true);
				}
				walked += length;
			}
			for (int i = used; i < segments.Count; i++) segments[i].gameObject.SetActive(false);

			// Needs curveResolution of at least 2 so a second-to-last point exists.
			var last = curvePoints[^1] - curvePoints[^2];
			float angle = Mathf.Atan2(last.y, last.x) * Mathf.Rad2Deg;
			head.position = to;
			head.rotation = Quaternion.Euler(0, 0, QuantizeAngle(angle, 8) + extraRotation);
			head.gameObject.SetActive(true);
		}

		public void Clear()
		{
			foreach (var seg in segments) seg.gameObject.SetActive(false);
			head.gameObject.SetActive(false);
		}
	}
}
