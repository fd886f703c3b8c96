using System.IO;
using NUnit.Framework;
using UnityEngine;

namespace ColoringBook.Tests
{
    /// <summary>
    /// Points persistentDataPath at a fresh folder before any test: the save folder is resolved
    /// once, on first use.
    /// </summary>
    [SetUpFixture]
    public class TestSetup
    {
        [OneTimeSetUp]
        public void FreshDataFolder()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("coloringbook-tests").FullName;
        }

        /// <summary>
        /// Runs frames until no coroutine runs.
        /// </summary>
        public static void Settle()
        {
            Example.MenuScene.Settle();
        }
    }
}
