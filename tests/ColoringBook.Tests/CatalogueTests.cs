/*
 * Checks the shipped catalogue: book 0 is starter_book with pages 0, 1 and 2 in order, and page
 * 0's preview is cat_preview, 64 pixels wide.
 */
using System.Linq;
using Content;
using NUnit.Framework;
using UnityEngine;

namespace ColoringBook.Tests
{
    public class CatalogueTests
    {
        [Test]
        public void ShippedCatalogueResolvesBooksPagesAndBundleAssets()
        {
            var book = Library.Books.Get(0);
            Assert.That(book.Alias, Is.EqualTo("starter_book"));
            Assert.That(book.Pages, Is.EqualTo(new[] { Library.Pages.Get(0), Library.Pages.Get(1), Library.Pages.Get(2) }));
            Assert.That(book.Pages.Select(p => p.Alias), Is.EqualTo(new[] { "cat", "house", "flower" }));

            // Page 1's image data arrives during the call with regions 0 to 3, and the same
            // instance is kept as CachedImageData.
            ImageData data = null;
            Library.Pages.Get(1).LoadImageDataAsync(d => data = d);
            Assert.That(data.Regions.Select(r => r.ID), Is.EqualTo(new[] { 0, 1, 2, 3 }));
            Assert.That(Library.Pages.Get(1).CachedImageData, Is.SameAs(data));

            Texture2D preview = null;
            Library.Pages.Get(0).LoadPreviewAsync(t => preview = t);
            Assert.That(preview.name, Is.EqualTo("cat_preview"));
            Assert.That(preview.width, Is.EqualTo(64));
        }
    }
}
