// Stand-in for SonicBloom.Koreo (Koreographer): charts of events on tracks, a registry of callbacks
// by event id, and a music player whose time advances each frame while it plays, sending every
// event whose time is passed to the callbacks registered for its track's id. No sound is played.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SonicBloom.Koreo
{
    public delegate void KoreographerEventCallback(KoreographyEvent koreoEvent);

    [Serializable]
    public class KoreographyEvent
    {
        public int StartSample;
    }

    public class KoreographyTrack : ScriptableObject
    {
        public string EventID = "";
        [SerializeField] private List<KoreographyEvent> events = new List<KoreographyEvent>();
        public List<KoreographyEvent> GetAllEvents() => new List<KoreographyEvent>(events);
        public void AddEvent(KoreographyEvent evt) => events.Add(evt);
    }

    public class Koreography : ScriptableObject
    {
        public int SampleRate = 44100;
        [SerializeField] private List<KoreographyTrack> tracks = new List<KoreographyTrack>();
        public KoreographyTrack GetTrackByID(string eventID) => tracks.Find(t => t.EventID == eventID);
        public void AddTrack(KoreographyTrack track) => tracks.Add(track);
        internal List<KoreographyTrack> Tracks => tracks;
    }

    public class Koreographer : MonoBehaviour
    {
        public static Koreographer Instance { get; private set; }
        private readonly List<(string id, KoreographerEventCallback callback)> register = new List<(string, KoreographerEventCallback)>();

        void Awake() => Instance = this;

        public void RegisterForEvents(string eventID, KoreographerEventCallback callback) => register.Add((eventID, callback));

        /// <summary>Drops every callback whose target is that object.</summary>
        public void UnregisterForAllEvents(object obj) => register.RemoveAll(r => ReferenceEquals(r.callback.Target, obj));

        public void ClearEventRegister() => register.Clear();

        /// <summary>Sends the events of the chart with a time in [from, to) to their track's callbacks.</summary>
        internal void Process(Koreography koreo, double from, double to)
        {
            foreach (KoreographyTrack track in koreo.Tracks)
            {
                foreach (KoreographyEvent evt in track.GetAllEvents())
                {
                    if (evt.StartSample < from || evt.StartSample >= to) continue;
                    foreach (var r in register.ToArray())
                    {
                        if (r.id == track.EventID) Host.Call(() => r.callback(evt));
                    }
                }
            }
        }
    }
}

namespace SonicBloom.Koreo.Players
{
    public class SimpleMusicPlayer : MonoBehaviour
    {
        private Koreography koreo;
        private double sampleTime;
        private bool playing;

        public bool IsPlaying => playing;


        public void LoadSong(Koreography koreo, int startSampleTime = 0, bool autoPlay = true)
        {
            this.koreo = koreo;
            sampleTime = startSampleTime;
            playing = autoPlay;
        }

        public void Play() => playing = koreo != null;
        public void Pause() => playing = false;

        public void Stop()
        {
            playing = false;
            sampleTime = 0;
        }

        void Update()
        {
            if (!playing) return;
            double from = sampleTime;
            sampleTime += Time.deltaTime * koreo.SampleRate;
            if (Koreographer.Instance != null) Koreographer.Instance.Process(koreo, from, sampleTime);
        }
    }
}
