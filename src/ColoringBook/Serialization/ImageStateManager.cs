/*
 * Keeps one saved colouring state per page on disk and holds the current one in a singleton.
 * ImageStateManager is a static front over a single SavedImageState: CreateOrLoad picks or reuses
 * the state for a page, Update changes one region's material, and Save or Reset write it back.
 * SavedImageState writes its region materials as JSON to a file named from the MD5 hash of the
 * page alias, with an optional JPEG preview beside it. JsonUtility cannot store the sorted map, so
 * the serialization callbacks copy it to and from a flat list of material IDs. SavedRegionState
 * holds one region's ID and material.
 */
using System;
using System.Collections.Generic;
using Content;
using Content.MonoTextureLoader;
using Game;
using UnityEngine;
using Utility;

namespace ColoringBook.Serialization
{
    /// <summary>
    /// The state starts as an empty SavedImageState with no page, so IsAnyStatePresent stays false
    /// until CreateOrLoad runs.
    /// </summary>
    public class ImageStateManager : AbstractSingleton<ImageStateManager>
    {
        private SavedImageState currentState = new SavedImageState();
        
        public static bool IsAnyStatePresent
        {
            get { return State != null && State.ParentPage != null; }
        }

        public static SavedImageState State
        {
            get { return Instance.currentState; }
            private set { Instance.currentState = value; }
        }

        public static void CreateOrLoad(Page page)
        {
            // Pages compare by ID, so asking again for the page already loaded keeps the in-memory
            // state and its unsaved changes instead of reading the file again.
            if (IsAnyStatePresent && State.ParentPage.Equals(page))
            {
                return;
            }

            State = SavedImageState.CreateOrLoad(page);
        }

        public static void Update(uint regionID, int materialID)
        {
            State.UpdateRegion(regionID, materialID);
        }

        public static void Save()
        {
            State.Save();
        }

        /// <summary>
        /// Writes the state file first, then the preview, so a preview failure, which is only
        /// logged, leaves the state saved.
        /// </summary>
        public static void Save(UnityEngine.Texture preview)
        {
            State.Save();
            State.SavePreview(preview);
        }

        /// <summary>
        /// Sets every region back to material 0, writes that to disk and deletes the preview.
        /// </summary>
        public static void Reset()
        {
            State.Reset();
            State.Save();
            State.RemovePreview();
        }
    }

    [Serializable]
    public class SavedImageState : ISerializationCallbackReceiver
    {
        private const string SAVEGAME_FILE_EXTENSION = ".cbsave";
        private const string SAVEGAME_PREVIEW_EXTENSION = ".jpg";
        private const int PREVIEW_QUALITY = 65;

        /// <summary>
        /// These fields are private and lack SerializeField, so JsonUtility skips them;
        /// CreateOrLoad restores them by setting ParentPage after loading.
        /// </summary>
        private Page page;
        private string cFilePath;
        private string cPreviewPath;

        /// <summary>
        /// The serialized form of MaterialsMap: material IDs only, in ascending region-ID order,
        /// filled by OnBeforeSerialize.
        /// </summary>
        [SerializeField] 
        private List<int> regions = new List<int>();

        public readonly SortedDictionary<uint, SavedRegionState> MaterialsMap = new SortedDictionary<uint, SavedRegionState>();

        public SavedImageState()
        {
            
        }
        
        /// <summary>
        /// Needs page.CachedImageData to be set, as Page.LoadImageDataAsync does, and starts every
        /// region at material 0.
        /// </summary>
        public SavedImageState(Page page)
        {
            ParentPage = page;
            
            foreach(var region in page.CachedImageData.Regions)
            {
                Add(region.ID, 0);
            }
        }

        /// <summary>
        /// Setting the page also works out both file paths, so Save, SavePreview and RemovePreview
        /// need a page set first.
        /// </summary>
        public Page ParentPage
        {
            get { return page; }
            private set
            {
                page = value;
                cFilePath = GetPath(page);
                cPreviewPath = GetPreviewPath(page);
            }
        }

        private static string SaveGamesRoot
        {
            get
            {
                if (string.IsNullOrEmpty(saveGamesRoot))
                {
                    saveGamesRoot = URLManager.Local("Saves");
                }

                return saveGamesRoot;
            }
        }
        private static string saveGamesRoot;

        /// <summary>
        /// With no save file it calls URLManager.CreatePath on the save root and returns a fresh
        /// state without writing; otherwise it parses the file, which runs OnAfterDeserialize, then
        /// attaches the page.
        /// </summary>
        public static SavedImageState CreateOrLoad(Page page)
        {
            var path = GetPath(page);

            if (!System.IO.File.Exists(path))
            {
                URLManager.CreatePath(SaveGamesRoot);
                return new SavedImageState(page);
            }
            
            var json = System.IO.File.ReadAllText(path);
            var state = JsonUtility.FromJson<SavedImageState>(json);
            state.ParentPage = page;

            return state;
        }

        /// <summary>
        /// Throws if the region ID is already in the map.
        /// </summary>
        void Add(int regionID, int materialID)
        {
            var regionState = new SavedRegionState((uint) regionID, materialID);
            MaterialsMap.Add((uint) regionID, regionState);
        }

        public static bool Exists(Page page)
        {
            return System.IO.File.Exists(GetPath(page));
        }

        public static bool HasPreview(Page page)
        {
            return System.IO.File.Exists(GetPreviewPath(page));            
        }

        /// <summary>
        /// Throws KeyNotFoundException for a region ID that is not in the map.
        /// </summary>
        public void UpdateRegion(uint regionID, int materialID)
        {
            MaterialsMap[regionID].MaterialID = materialID;
        }

        /// <summary>
        /// Write errors are logged and not thrown, so callers get no sign that the save failed.
        /// </summary>
        public void Save()
        {
            try
            {
                System.IO.File.WriteAllText(cFilePath, JsonUtility.ToJson(this));
            }
            catch (Exception e)
            {
                DebugLog.LogException(e);
            }
        }

        public void SavePreview(UnityEngine.Texture preview)
        {
            try
            {
                // A preview that is not a Texture2D makes the cast null; the exception that
                // follows is caught and logged like a write error. Quality 65 is on JPEG's 1 to
                // 100 scale.
                System.IO.File.WriteAllBytes(cPreviewPath, (preview as Texture2D).EncodeToJPG(PREVIEW_QUALITY));
            }
            catch (Exception e)
            {
                DebugLog.LogException(e);
            }
        }

        /// <summary>
        /// Does not check that the file exists and throws if it is missing; Page.LoadPreviewAsync
        /// calls HasPreview first.
        /// </summary>
        public static Texture2D LoadPreview(Page page)
        {
            var bytes = System.IO.File.ReadAllBytes(GetPreviewPath(page));
            
            // The preview size is a placeholder; LoadImage resizes the texture to the stored
            // image.
            var tex = new Texture2D(PreviewGenerator.PREVIEW_SIZE, PreviewGenerator.PREVIEW_SIZE);
            tex.LoadImage(bytes);

            return tex;
        }

        public void RemovePreview()
        {
            if (System.IO.File.Exists(cPreviewPath))
            {
                System.IO.File.Delete(cPreviewPath);
            }
        }

        public void Reset()
        {
            foreach(var state in MaterialsMap.Values)
            {
                state.MaterialID = 0;
            }
        }

        /// <summary>
        /// Both paths share the alias hash and differ only in extension, so a page's save and
        /// preview sit side by side under Saves.
        /// </summary>
        static string GetPath(Page page)
        {
            var pageHash = EncodingService.GetMD5Hash(page.Alias);
            var path = pageHash + SAVEGAME_FILE_EXTENSION;            
            return URLManager.CombinePath(SaveGamesRoot, path);
        }

        static string GetPreviewPath(Page page)
        {
            var pageHash = EncodingService.GetMD5Hash(page.Alias);
            var path = pageHash + SAVEGAME_PREVIEW_EXTENSION;            
            return URLManager.CombinePath(SaveGamesRoot, path);
        }

        public void OnBeforeSerialize()
        {
            regions.Clear();
            foreach (var regionState in MaterialsMap.Values)
            {
                regions.Add(regionState.MaterialID);
            }
        }

        /// <summary>
        /// IDs are given again by position from 0, so a map saved as {0:3, 1:0, 2:5} comes back the
        /// same; the IDs round-trip only when they ran 0 to n-1 without gaps.
        /// </summary>
        public void OnAfterDeserialize()
        {
            MaterialsMap.Clear();

            var id = 0U;
            
            foreach (var material in regions)
            {
                var regionState = new SavedRegionState(id, material);
                MaterialsMap.Add(id++, regionState);
            }
        }
    }

    [Serializable]
    public class SavedRegionState
    {
        [SerializeField] 
        private uint r;

        [SerializeField] 
        private int m;

        public SavedRegionState(uint regionID, int materialID)
        {
            // The region ID is not part of the parent's JSON, which stores only the materials.
            r = regionID;
            m = materialID;
        }

        public uint RegionID
        {
            get { return r; }
        }

        public int MaterialID
        {
            get { return m; }
            set { m = value; }
        }

    }
}
