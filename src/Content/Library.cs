/*
 * Holds the singleton catalogue of pages, books and textures. Its constructor reads the three
 * local repository JSON files one after another, and the static properties give the rest of the
 * code access to each repository through the instance. LibraryChunk carries more items to merge in
 * through AddChunk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Content.Repository;
using Utility;

namespace Content
{
    public class Library : AbstractSingleton<Library>
    {
        private readonly PageRepository pages = new PageRepository();
        private readonly BookRepository books = new BookRepository();
        private readonly TextureRepository textures = new TextureRepository();

        public Library()
        {
            // File.ReadAllText throws if any file is missing, so the singleton cannot be built
            // without all three; a parse error is only logged by FromJSON.
            var json = File.ReadAllText(URLManager.LocalPageRepository);
            pages.FromJSON(json);

            json = File.ReadAllText(URLManager.LocalBookRepository);
            books.FromJSON(json);

            json = File.ReadAllText(URLManager.LocalTextureRepository);
            textures.FromJSON(json);
        }

        public static PageRepository Pages
        {
            get { return Instance.pages; }
        }

        public static BookRepository Books
        {
            get { return Instance.books; }
        }

        public static TextureRepository Textures
        {
            get { return Instance.textures; }
        }

        /// <summary>
        /// Repository Add skips IDs already present, so an item that is already known wins over a
        /// chunk entry with the same ID.
        /// </summary>
        public void AddChunk(LibraryChunk chunk)
        {
            foreach (var book in chunk.Books)
            {
                Books.Add(book);
            }

            foreach (var page in chunk.Pages)
            {
                Pages.Add(page);
            }

            foreach (var texture in chunk.Textures)
            {
                Textures.Add(texture);
            }
        }
    }

    [Serializable]
    public class LibraryChunk
    {
        public List<Book> Books;
        public List<Page> Pages;
        public List<Texture> Textures;

        /// <summary>
        /// The lists start empty, so AddChunk can loop over a chunk that has no entries of some
        /// kind.
        /// </summary>
        public LibraryChunk()
        {
            Books = new List<Book>();
            Pages = new List<Page>();
            Textures = new List<Texture>();
        }
    }
}
