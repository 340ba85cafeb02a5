using System.Collections.Generic;
using Map.Locations.Grid.Board;
using Map.Locations.Grid.Locations.Grid;
using Map.Locations.Grid.LocationScriptableObjects;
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

		/// <summary>
		/// Creates the full pool once, inactive; segments are enabled later instead of being
		/// instantiated per draw.
		/// </summary>
		void Start()
		{
			for (int i = 0; i < poolSize; i++)
			{
				var seg = Instantiate(segmentPrefab, transform);
				seg.gameObject.SetActive(false);
				segments.Add(seg);
			}
		}

		/// <summary>
		/// Snaps to the nearest multiple of 360/steps; with 8 steps, 50 becomes 45.
		/// </summary>
		private float QuantizeAngle(float angle, int steps)
		{
			float stepSize = 360f / steps;
			return Mathf.Round(angle / stepSize) * stepSize;
		}

		public void Clear()
		{
			foreach (var seg in segments) seg.gameObject.SetActive(false);
			head.gameObject.SetActive(false);
		}
	}
}
