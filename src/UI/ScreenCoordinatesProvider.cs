/*
 * Reports its RectTransform's area as a Rect built from world corners, using the bottom-left
 * corner as origin and top-right minus bottom-left as size; Awake must run before the first query.
 */
using UnityEngine;

namespace UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScreenCoordinatesProvider : MonoBehaviour
    {
        private RectTransform boundingRectTransform;
        
        public Rect GetScreenCoordinates()
        {
            var arrayOfCorners = new Vector3[4];
            boundingRectTransform.GetWorldCorners(arrayOfCorners);

            return new Rect(arrayOfCorners[0].x, arrayOfCorners[0].y, arrayOfCorners[2].x - arrayOfCorners[0].x, arrayOfCorners[2].y - arrayOfCorners[0].y);
        }

        private void Awake()
        {
            boundingRectTransform = GetComponent<RectTransform>();
        }
    }
}
