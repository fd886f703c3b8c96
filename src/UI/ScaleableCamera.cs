/*
 * Fits an orthographic camera's viewport to a UI rectangle's area, then sizes the view so the
 * given bounds fit with padding. Start turns the rectangle's coordinates into a normalized
 * viewport rect and applies any queued bounds. StretchToBounds stores bounds and padding and
 * applies them at once.
 */
using UnityEngine;

namespace UI
{
    public class ScaleableCamera : MonoBehaviour
    {
        public ScreenCoordinatesProvider FOVRestrictor;
        
        private Camera scaleableCamera;
        private Bounds queuedBounds;
        private float queuedPadding = 1.01f;
        
        private void Awake()
        {
            scaleableCamera = GetComponent<Camera>();
        }

        private void Start()
        {
            var restrictedScreenCoordinates = FOVRestrictor.GetScreenCoordinates();
            scaleableCamera.rect = new Rect(restrictedScreenCoordinates.xMin / Screen.width, restrictedScreenCoordinates.yMin / Screen.height, restrictedScreenCoordinates.width / Screen.width, restrictedScreenCoordinates.height / Screen.height);
            
            ApplyBounds();
        }

        public void StretchToBounds(Bounds bounds, float padding = 0.02f)
        {
            queuedBounds = bounds;
            queuedPadding = 1 + padding;
            ApplyBounds();
        }

        private void ApplyBounds()
        {
            var cameraScreenWidth = scaleableCamera.rect.width * Screen.width;
            var cameraScreenHeight = scaleableCamera.rect.height * Screen.height;
            var cameraAspectRatio = cameraScreenWidth/cameraScreenHeight;
            
            // Takes half the larger of the bounds height and the width converted by aspect, times
            // padding, with a floor of 0.01. For example, bounds 4x2 on a 2:1 viewport with
            // padding 1.02 give 1.02*max(2,2)/2 = 1.02.
            scaleableCamera.orthographicSize = Mathf.Max(
                (queuedPadding * Mathf.Max( 
                    (queuedBounds.size.x / cameraAspectRatio), queuedBounds.size.y)/2f), 
                0.01f);
        }
    }
}
