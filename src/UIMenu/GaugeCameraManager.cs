using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// Plain serializable holder, not a component; both cameras must be set through the properties
    /// before Activate or Disactivate is called.
    /// </summary>
    [System.Serializable]
    public class GaugeCameraManager
    {
        private Camera mainCamera;
        private Camera cameraGauge;

        /// <summary>
        /// Sets the main camera.
        /// </summary>
        public Camera MainCamera
        {
            set { mainCamera = value; }
        }

        /// <summary>
        /// Sets the gauge camera.
        /// </summary>
        public Camera CameraGauge
        {
            set { cameraGauge = value; }
        }

        /// <summary>
        /// Acivates the gauge camera.
        /// Sets the gauge camera propeties to that one of the main camera.
        /// </summary>
        public void Activate()
        {
            // Copying the projection keeps the gauge drawn with the same perspective as the main
            // view, so it lines up with the ball it was placed on.
            cameraGauge.fieldOfView = mainCamera.fieldOfView;
            cameraGauge.nearClipPlane = mainCamera.nearClipPlane;
            cameraGauge.farClipPlane = mainCamera.farClipPlane;

            cameraGauge.enabled = true;
        }

        /// <summary>
        /// Disactivates the gauge camera.
        /// </summary>
        public void Disactivate()
        {
            cameraGauge.enabled = false;
        }
    }
}
