/*
 * Describes a book as a set of page IDs plus a preview texture ID, and turns those IDs into Page
 * objects through the Library repositories the first time the pages are read. The data comes from
 * JSON through Unity's serializer.
 */
using System;
using System.Collections.Generic;
using Content.Resource;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Utility.Collections;

namespace Content
{
    [Serializable]
    public class Book : IHaveID<uint>
    {
        [SerializeField] 
        private uint id;

        [SerializeField] 
        private List<uint> pagesIDs;

        /// <summary>
        /// Public and not kept in sync with pagesIDs; Pages fills it from the IDs only while it is
        /// null or empty.
        /// </summary>
        public List<Page> pages = new List<Page>();

        [SerializeField] 
        private List<string> tags = new List<string>();

        [SerializeField] 
        private uint textureID;

        [SerializeField] 
        private string alias;
        
        public Book(uint id, string alias)
        {
            ID = id;
            this.alias = alias;
        }

        public uint ID
        {
            get { return id; }
            private set { id = value; }
        }

        public List<Page> Pages
        {
            get
            {
                if (pages == null || pages.Count == 0)
                {
                    // IDs not found in the page repository are skipped, so the list can be shorter
                    // than pagesIDs.
                    pages = Library.Pages.Get(pagesIDs);
                }

                return pages;
            }
        }

        public List<string> Tags
        {
            get { return tags; }
        }

        public string Alias
        {
            get { return alias; }
        }

        public string Name
        {
            get { return alias; }
        }

        /// <summary>
        /// Throws if textureID is not in the texture repository, because Get then returns null.
        /// </summary>
        public void LoadPreviewAsync(Action<Texture2D> callback)
        {
            var texture = Library.Textures.Get(textureID);
            texture.LoadTextureAsync(callback);
        }

        /// <summary>
        /// Once this list holds any page, Pages returns it as is and no longer reads pagesIDs.
        /// </summary>
        public void AddPage(Page page)
        {
            pages.Add(page);
        }

    }

    public class BookRepository : Repository.AbstractRepository<Book>
    {
    }
}
