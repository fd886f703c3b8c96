/*
 * Covers the shared services: the two object pools' stepping, wrapping, freeing and disposal,
 * EventReporter's three overloads as seen in AppMetrica's event list, PackageLauncher's call into
 * the Android device-support class, and SFXManager's pencil sound, mute and volume. The pools are
 * checked by name, Index and identity while stepping with Next and Prev. The sound test restores
 * the shared SFXManager in a finally block so other tests see it unmuted at full volume with its
 * own clip.
 */
using System.Collections.Generic;
using System.Linq;
using Audio;
using Game;
using NUnit.Framework;
using UnityEngine;

namespace ColoringBook.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Counts destroyed instances so the tests can see what the pool destroys.
        /// </summary>
        public class DestroyProbe : MonoBehaviour
        {
            /// <summary>
            /// Static, shared by every instance, and reset by the test before it counts.
            /// </summary>
            public static int Count;

            private void OnDestroy()
            {
                Count++;
            }
        }

        [Test]
        public void GameObjectPoolNamesStepsWrapsFreesAndDisposes()
        {
            var prefab = new GameObject("prefab");
            prefab.AddComponent<DestroyProbe>();
            // Pool of three clones of the prefab.
            var pool = new GameObjectPool(prefab, 3);
            var first = pool.Create();
            Assert.That(first, Is.Not.SameAs(prefab));
            // Next walks "1", "2", "3" and wraps to "1"; Prev from the first item wraps back to
            // "3".
            var stepped = new[] { pool.Next(), pool.Next(), pool.Next(), pool.Next(), pool.Prev() };
            Assert.That(stepped.Select(g => g.name), Is.EqualTo(new[] { "1", "2", "3", "1", "3" }));
            // The clone returned by Create is the first one Next hands out.
            Assert.That(stepped[0], Is.SameAs(first));

            // Reset here so only destroys from Free and Dispose are counted.
            DestroyProbe.Count = 0;
            pool.Free(first);
            // Free destroys the object and drops it from the pool.
            Assert.That(DestroyProbe.Count, Is.EqualTo(1));
            Assert.That(pool.Objects, Does.Not.Contain(first));
            pool.Dispose();
            // Dispose destroys the two clones left, for three destroys in all; the prefab itself
            // is not counted.
            Assert.That(DestroyProbe.Count, Is.EqualTo(3));
            Assert.That(pool.Objects, Is.Empty);
            // After Dispose the pool builds clones again, starting from "1".
            Assert.That(pool.Next().name, Is.EqualTo("1"));
            pool.Dispose();
            Object.Destroy(prefab);
        }

        [Test]
        public void UIItemObjectPoolNumbersItemsAndRestartsAfterDispose()
        {
            var pool = new UIItemObjectPool(2);
            var items = new[] { pool.Next(), pool.Next(), pool.Next() };
            // Index and name both count from one and wrap after the capacity of 2.
            Assert.That(items.Select(i => i.Index), Is.EqualTo(new[] { 1, 2, 1 }));
            Assert.That(items.Select(i => i.name), Is.EqualTo(new[] { "1", "2", "1" }));
            pool.Dispose();
            var again = pool.Next();
            // After Dispose the pool makes new items rather than reusing old ones.
            Assert.That(again, Is.Not.SameAs(items[0]));
            Assert.That(again.Index, Is.EqualTo(1));
            Assert.That(again.name, Is.EqualTo("1"));
        }

        /// <summary>Freeing the current item at the front leaves Prev wrapping to the last item.</summary>
        [Test]
        public void PoolFreeKeepsStepOrderAndEmptyPoolGivesNull()
        {
            var pool = new UIItemObjectPool(5);
            var items = Enumerable.Range(0, 5).Select(i => pool.Next()).ToArray();
            // The sixth Next wraps back to the first item.
            Assert.That(pool.Next(), Is.SameAs(items[0]));
            pool.Free(items[0]);
            Assert.That(pool.Prev(), Is.SameAs(items[4]));
            pool.Free(items[2]);
            // With items 0 and 2 gone, stepping goes 4, 3, 4, skipping the freed ones.
            Assert.That(new[] { pool.Prev(), pool.Next() }, Is.EqualTo(new[] { items[3], items[4] }));

            var empty = new UIItemObjectPool(0);
            // A pool of capacity 0 returns null from both Next and Prev.
            Assert.That(empty.Next(), Is.Null);
            Assert.That(empty.Prev(), Is.Null);
        }

        [Test]
        public void EventReporterSendsAllThreeFormsToAnalytics()
        {
            var parameters = new Dictionary<string, object> { { "k", "v" } };
            EventReporter.ReportEvent("pool7_plain");
            EventReporter.ReportEvent("pool7_value", 5);
            EventReporter.ReportEvent("pool7_dict", parameters);
            var events = AppMetrica.Instance.Events;
            // Only the last three events, since earlier tests also report to the shared list.
            var tail = events.Skip(events.Count - 3).ToList();
            Assert.That(tail.Select(e => e.Key), Is.EqualTo(new[] { "pool7_plain", "pool7_value", "pool7_dict" }));
            Assert.That(tail[0].Value, Is.Null);
            // A single value is wrapped in a new dictionary under "parameter".
            Assert.That(tail[1].Value, Is.EqualTo(new Dictionary<string, object> { { "parameter", 5 } }));
            // A dictionary is passed on as the same instance, not copied.
            Assert.That(tail[2].Value, Is.SameAs(parameters));
        }

        [Test]
        public void LaunchOrInstallPackageCallsDeviceSupportWithActivityAndPackage()
        {
            PackageLauncher.LaunchOrInstallPackage("com.example.pool7");
            Assert.That(AndroidJavaObject.LastCallTarget.ClassName, Does.EndWith(".devicesupport.DeviceSupport"));
            Assert.That(AndroidJavaObject.LastCallMethod, Is.EqualTo("launchOrInstall"));
            var args = AndroidJavaObject.LastCallArgs;
            Assert.That(args.Length, Is.EqualTo(2));
            Assert.That(((AndroidJavaObject) args[0]).ClassName, Is.EqualTo("com.unity3d.player.UnityPlayer.currentActivity"));
            Assert.That(args[1], Is.EqualTo("com.example.pool7"));
        }

        [Test]
        public void SoundManagerPlaysPencilMutesUnmutesAndSetsVolume()
        {
            var sfx = SFXManager.Instance;
            ISoundManager sound = sfx;
            var source = sfx.GetComponent<AudioSource>();
            // Kept so the finally block can restore the shared manager's clip.
            var oldClip = sfx.PencilClip;
            var clip = new AudioClip { name = "pool7_pencil" };
            sfx.PencilClip = clip;
            try
            {
                sound.UnMute();
                var before = source.Played.Count;
                sfx.OnPressPencil();
                sound.Mute();
                Assert.That(source.mute, Is.True);
                sfx.OnPressPencil();
                sound.UnMute();
                sfx.OnPressPencil();
                // Of three presses only the two made while unmuted reach Played.
                Assert.That(source.Played.Skip(before), Is.EqualTo(new[] { clip, clip }));
                sound.SetVolume(0.25f);
                Assert.That(source.volume, Is.EqualTo(0.25f));
            }
            finally
            {
                sound.UnMute();
                sound.SetVolume(1f);
                sfx.PencilClip = oldClip;
            }
        }
    }
}
