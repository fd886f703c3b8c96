/*
 * Shows one menu grid cell for a page: a cover loaded asynchronously, a click that stores the
 * page's id and opens the game scene, and a daily-image mark with today's date. Init can run with
 * null, which leaves the cell without a page, so the button and cover are disabled, the mark is
 * shown, and a status text reads either loading or connection advice depending on the
 * daily-picture state.
 */
using System;
using ApplicationSupport;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Utils.Extensions;
using static ApplicationSupport.IOTDChecker;

namespace UI.MainMenu.GridBuilder
{
    public class UIPageItem : MonoBehaviour
    {
        public Image PageCover;
        public Button Button;
        public Text NoPictureText;

        public GameObject DailyImageMark;
        public Text DailyImageLabel;

        private uint id;
        private Content.Page page;

        public void Init(Content.Page newPage)
        {
            // Null keeps any earlier page, so Init(null) never clears a cell that already has one.
            if (newPage != null)
            {
                page = newPage;
                newPage.LoadPreviewAsync(UpdatePreview);
                id = newPage.ID;

                // Init runs again at each daily image state change; the handler is added once, so one
                // click shows the page once.
                Button.onClick.RemoveListener(ShowPage);
                Button.onClick.AddListener(ShowPage);
                
                NoPictureText.gameObject.SetActive(false);
            }

            UpdateState();

            UpdateIOTDState(IOTDChecker.Instance.State);
        }

        public void UpdateState()
        {
            SetButtonActive(page != null);
            // The mark shows for a placeholder as well as for today's page.
            SetDailyImageActive(page == null || page.IsTodayDailyPicture);
        }

        public void UpdateIOTDState(IOTDState state)
        {
            // NONE and LOADING both count as still waiting; every other state shows the connection
            // message.
            if (state == IOTDState.NONE || state == IOTDState.LOADING)
            {
                NoPictureText.text = "Loading...";
            }
            else
            {
                NoPictureText.text = "Please, check your Internet connection";
            }
        }

        private void SetDailyImageActive(bool isActive)
        {
            DailyImageMark.SetActive(isActive);
            // The label is rebuilt at each update from the current local date, for example "June
            // 5".
            DailyImageLabel.text = $"<b>Daily Image</b>\n{DateTime.Now.ToString("MMMM d")}";
            
        }

        private void SetButtonActive(bool isActive)
        {
            Button.enabled = isActive;
            PageCover.enabled = isActive;
        }

        private void ShowPage()
        {
            GameManager.Instance.SelectedPageId = (int)id;
            
            // Reports the id plus one, so a page with id 0 is reported as 1.
            EventReporter.ReportEvent(EventReporterEvents.PICTURE_SELECT_EVENT, (int)id + 1 );
            
            GameManager.GoToGameScene();
        }

        private void UpdatePreview(Texture2D tex)
        {
            // A null texture leaves the current sprite in place.
            if (tex == null) return;
            
            PageCover.sprite = tex.ToSprite();
            PageCover.preserveAspect = true;
        }
    }
}
