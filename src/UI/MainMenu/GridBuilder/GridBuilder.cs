/*
 * Fills the main menu grid with one item per stored page, a trailing get-more button that opens
 * the gallery, and a daily-image item moved to the front. Awake sizes the grid cells, builds the
 * items, then makes sure a daily item exists, adding an empty placeholder when no page is today's.
 * If the daily picture is not ready yet, it subscribes to the checker's state changes and starts
 * loading; each change re-initializes the daily item with today's page, if one exists, and updates
 * its status text.
 */
using System;
using System.Collections.Generic;
using ApplicationSupport;
using UI.Popups;
using UnityEngine;
using Utility;
using Utils.Extensions;
using static ApplicationSupport.IOTDChecker;
using System.Linq;

namespace UI.MainMenu.GridBuilder
{
    public class GridBuilder : MonoBehaviour
    {
        public GameObject ItemPrefab;
        public GameObject ItemGetMorePrefab;
        public Transform Container;

        private List<UIPageItem> itemList; 

        private bool todayPictureBuilt;
        private UIPageItem dailyImageItem;

        private void Awake()
        {
            gameObject.UpdateGridScaleSize();
            
            Build();
            AddDailyPicture();

            if (IOTDChecker.IsIOTDReady) return;
            
            IOTDChecker.Instance.OnIOTDStateChanged += UpdateIOTD;
            IOTDChecker.Instance.LoadIOTD();
        }

        private void OnDestroy()
        {
            if (IOTDChecker.Instance != null)
            {
                IOTDChecker.Instance.OnIOTDStateChanged -= UpdateIOTD;
            }
        }

        private void UpdateIOTD(IOTDState state)
        {
            try
            {
                // Yields null when no page is today's, in which case the item keeps whatever page
                // it already has and only its status text changes.
                var page =Content.Library.Pages.Storage.Values.ToList().Exists(p=>p.IsTodayDailyPicture) ? Content.Library.Pages.Storage.Values.First(p => p.IsTodayDailyPicture) : null;
                dailyImageItem.Init(page);
                dailyImageItem.UpdateIOTDState(state);
            }
            catch (Exception e)
            {
                DebugLog.LogException(e);
            }
            
        }

        private void Build()
        {
            foreach (var page in Content.Library.Pages.Storage.Values)
            {
                AddItem(page);
            }
            
            var addMorePage  = Instantiate(ItemGetMorePrefab, Container);
            addMorePage.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Game.GameManager.GoToGalleryScene);
        }

        private void AddItem(Content.Page page = null)
        {
            var holder = Instantiate(ItemPrefab, Container);
            var item = holder.GetComponent<UIPageItem>();
            item.Init(page);
            
            // A null page means the placeholder, which also becomes the daily item; any other
            // non-daily page stops here.
            if(page != null &&page.IsTodayDailyPicture == false) return;
            
            dailyImageItem = item;
            // Places the daily item ahead of all others; if several pages report as today's, each
            // is moved first in turn and the last one built ends up first and is kept.
            holder.transform.SetAsFirstSibling();

            todayPictureBuilt = true;
        }

        private void AddDailyPicture()
        {
            // Skips this step when Build already met today's page.
            if (todayPictureBuilt) return;
            try
            {
                // First throws when no page matches, and the catch turns that into a placeholder
                // item.
                var page = Content.Library.Pages.Storage.Values.First(p => p.IsTodayDailyPicture);
                AddItem(page);
            }
            catch
            {
                AddItem();
            }
        }
    }
}
