/*
 * Renders square snapshots from an attached camera into Texture2D images. The last generator to
 * wake is published in the static Active field for other code to reach. Callers frame the content
 * with SetCameraBounds, then call CapturePreview.
 */
using UnityEngine;

namespace Game
{
    [RequireComponent(typeof(Camera))]
    public class PreviewGenerator : MonoBehaviour
    {
        public static PreviewGenerator Active;

        public const int PREVIEW_SIZE = 512;

        private Camera previewCamera;

        private void Awake()
        {
            previewCamera = GetComponent<Camera>();
            // A later Awake replaces Active, so only the most recently woken generator is
            // reachable.
            Active = this;
        }

        private void OnDestroy()
        {
            // Clears Active only if it still points here, so destroying an older generator leaves
            // a newer one in place.
            if (Active == this) Active = null;
        }

        /// <summary>
        /// Sets a square view whose half-height is the larger half-extent of the bounds, with a
        /// 0.01 floor so empty bounds still give a valid camera. For bounds 4×2 the size is 2 and
        /// the view covers 4×4 units. Assumes an orthographic camera.
        /// </summary>
        public void SetCameraBounds(Bounds bounds)
        {
            previewCamera.aspect = 1.0f;
            previewCamera.orthographicSize = Mathf.Max(Mathf.Max(bounds.size.x / 2.0f, bounds.size.y / 2.0f), 0.01f);
        }

        public Texture2D CapturePreview()
        {
            RenderTexture tempRenderTexture = new RenderTexture(PREVIEW_SIZE, PREVIEW_SIZE, 24);
            previewCamera.targetTexture = tempRenderTexture;
            // Rendering must finish before ReadPixels, which copies from whichever render texture
            // is active.
            previewCamera.Render();
            RenderTexture.active = tempRenderTexture;
            Texture2D result = new Texture2D(PREVIEW_SIZE, PREVIEW_SIZE, TextureFormat.RGB24, false);
            result.ReadPixels(new Rect(0, 0, PREVIEW_SIZE, PREVIEW_SIZE), 0, 0);
            // Active and the camera target are cleared before the render texture is destroyed, so
            // neither points at a destroyed object. The caller owns the returned Texture2D.
            RenderTexture.active = null;
            previewCamera.targetTexture = null;
            Destroy(tempRenderTexture);
            return result;
        }
    }
}
