/*
 * Moves background layers by the camera's movement, clamped to the confiner's bounds and scaled
 * per layer, so layers with different factors shift at different rates. The bounds are read once
 * in Start, so later changes to the confining shape are not seen.
 */
using System;
using System.Collections.Generic;
using Unity.Cinemachine;
using UnityEngine;

namespace Backgrounds.Parallax
{
    public class ParallaxController : MonoBehaviour
    {
        [SerializeField] private Camera camera;
        [SerializeField] private CinemachineConfiner2D confiner;
        [SerializeField] private List<ParallaxLayer> layers;
        
        private Vector3 lastCameraPos;
        private Vector2 confinerMin;
        private Vector2 confinerMax;

        private void Awake()
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
        }

        private void Start()
        {
            lastCameraPos = camera.transform.position;

            var bounds = confiner.BoundingShape2D.bounds;
            confinerMin = bounds.min;
            confinerMax = bounds.max;
        }

        /// <summary>
        /// Runs after the camera moved: each layer follows the camera's movement, taken within the
        /// confiner, times its speedFactor.
        /// </summary>
        private void LateUpdate()
        {
            var cameraPos = camera.transform.position;
            // Clamping keeps layers still while the camera is past the bounds; e.g. with bounds x
            // 0..10, moving the camera from 10 to 12 gives a delta of 0.
            cameraPos.x = Mathf.Clamp(cameraPos.x, confinerMin.x, confinerMax.x);
            cameraPos.y = Mathf.Clamp(cameraPos.y, confinerMin.y, confinerMax.y);

            var delta = cameraPos - lastCameraPos;
            foreach (var layer in layers)
            {
                layer.layer.position += delta * layer.speedFactor;
            }

            // Stores the clamped position, so the next delta is measured from inside the bounds.
            lastCameraPos = cameraPos;
        }
    }

    /// <summary>
    /// A speedFactor of 0 leaves the layer fixed in the world, and 1 moves it exactly with the
    /// camera.
    /// </summary>
    [Serializable]
    public class ParallaxLayer
    {
        public Transform layer;
        public float speedFactor;
    }
}
