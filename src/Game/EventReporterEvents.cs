/*
 * Collects the event name strings sent for picture selection, the get-more button and app download
 * selection.
 */
using Utility;

namespace Game
{
    public static class EventReporterEvents
    {
        public const string PICTURE_SELECT_EVENT = "PICTURE_SELECT";
        public const string GET_MORE_PRESSED_EVENT = "GET_MORE_PRESSED";
        public const string APP_DOWNLOAD_SELECT_EVENT = "APP_DOWNLOAD_SELECT";
    }
}
