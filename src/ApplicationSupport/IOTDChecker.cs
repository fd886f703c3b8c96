using System;
using System.Collections;
using Content;
using UnityEngine;
using Utility;

namespace ApplicationSupport
{
    /// <summary>
    /// Downloads the image of the day's catalogue chunk from the content server and adds it to the
    /// library, raising OnIOTDStateChanged at each state change.
    /// </summary>
    public class IOTDChecker : AbstractMonoSingleton<IOTDChecker>
    {
        public enum IOTDState
        {
            NONE,
            LOADING,
            READY,
            FAILED
        }

        public event Action<IOTDState> OnIOTDStateChanged;

        public IOTDState State { get; private set; }

        public static bool IsIOTDReady
        {
            get { return Instance.State == IOTDState.READY; }
        }

        /// <summary>
        /// Does nothing while a load is running.
        /// </summary>
        public void LoadIOTD()
        {
            if (State == IOTDState.LOADING) return;
            StartCoroutine(LoadChunk());
        }

        private IEnumerator LoadChunk()
        {
            SetState(IOTDState.LOADING);
            using (var www = new WWW(URLManager.OnContentServer("iotd.json")))
            {
                yield return www;

                if (www.error != null)
                {
                    DebugLog.LogWarning("Image of the day: " + www.error);
                    SetState(IOTDState.FAILED);
                    yield break;
                }

                Library.Instance.AddChunk(JsonUtility.FromJson<LibraryChunk>(www.text));
                SetState(IOTDState.READY);
            }
        }

        private void SetState(IOTDState state)
        {
            State = state;
            if (OnIOTDStateChanged != null) OnIOTDStateChanged(state);
        }
    }
}
