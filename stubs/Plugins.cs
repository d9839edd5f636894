// Replacement of the GAF (Flash animation) plug-in, the TestFairy SDK and the vignette image effect, written from their
// callers: plain stand-ins that hold what is set; a GAF clip counts frames through named sequences, it draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GAFInternal.Core
{
    public enum GAFWrapMode { Once, Loop }

    // A named range of frames of a clip's timeline (inclusive, numbered from 1 as the host gives them).
    public class GAFSequence
    {
        public string name;
        public uint startFrame;
        public uint endFrame;
    }

    public interface IGAFMovieClip
    {
        GAFSequence currentSequence { get; }
        uint currentFrameNumber { get; }
        void setSequence(string name, bool playImmediately);
        void setAnimationWrapMode(GAFWrapMode mode);
        void play();
        void gotoAndPlay(uint frameNumber);
        uint getCurrentSequenceIndex();
        uint getFramesCount();
    }

    // Frames advance with Time.deltaTime at frameRate inside the current sequence; at the end a Loop clip goes back to the
    // sequence's first frame, a Once clip stops there and raises on_stop_play.
    public abstract class GAFClip : MonoBehaviour, IGAFMovieClip
    {
        static readonly GAFSequence[] defaultSequences = { new GAFSequence { name = "Default", startFrame = 1, endFrame = 100 } };

        List<GAFSequence> sequences = new List<GAFSequence>();
        int sequenceIndex;
        uint frame = 1;
        bool playing;
        float elapsed;
        GAFWrapMode wrapMode = GAFWrapMode.Loop;

        // Host settings.
        public float frameRate = 30f;
        public bool playAutomatically = true;

        public event Action<IGAFMovieClip> on_stop_play;

        IList<GAFSequence> Sequences { get { return sequences.Count > 0 ? (IList<GAFSequence>)sequences : defaultSequences; } }

        // Host: adds a named sequence; the first one added replaces "Default" and becomes current.
        public void AddSequence(string name, uint start, uint end)
        {
            // A copy, so that a clip copied by Instantiate keeps its own list.
            sequences = new List<GAFSequence>(sequences) { new GAFSequence { name = name, startFrame = start, endFrame = end } };
            if (sequences.Count == 1)
            {
                sequenceIndex = 0;
                frame = start;
            }
        }

        public GAFSequence currentSequence { get { return Sequences[sequenceIndex]; } }
        public uint currentFrameNumber { get { return frame; } }
        public bool isPlaying() { return playing; }

        public void setSequence(string name, bool playImmediately)
        {
            IList<GAFSequence> list = Sequences;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].name != name) continue;
                sequenceIndex = i;
                frame = list[i].startFrame;
                elapsed = 0f;
                playing = playImmediately;
                return;
            }
            Debug.Log("GAF: " + this.name + " has no sequence \"" + name + "\"");
        }

        public void setAnimationWrapMode(GAFWrapMode mode) { wrapMode = mode; }

        // A Once clip stopped at its end starts its sequence again.
        public void play()
        {
            if (!playing && wrapMode == GAFWrapMode.Once && frame >= currentSequence.endFrame) frame = currentSequence.startFrame;
            playing = true;
        }

        public void gotoAndPlay(uint frameNumber)
        {
            GAFSequence s = currentSequence;
            frame = Math.Min(Math.Max(frameNumber, s.startFrame), s.endFrame);
            elapsed = 0f;
            playing = true;
        }

        public uint getCurrentSequenceIndex() { return (uint)sequenceIndex; }

        public uint getFramesCount()
        {
            uint count = 0;
            foreach (GAFSequence s in Sequences) count = Math.Max(count, s.endFrame);
            return count;
        }

        void Start()
        {
            if (playAutomatically) playing = true;
        }

        void Update()
        {
            if (!playing) return;
            elapsed += Time.deltaTime;
            float step = 1f / frameRate;
            while (playing && elapsed >= step)
            {
                elapsed -= step;
                GAFSequence s = currentSequence;
                if (frame >= s.endFrame || frame < s.startFrame) frame = s.startFrame;
                else frame++;
                if (frame == s.endFrame && wrapMode == GAFWrapMode.Once)
                {
                    playing = false;
                    on_stop_play?.Invoke(this);
                }
            }
        }
    }
}

namespace GAF.Core
{
    public class GAFMovieClip : GAFInternal.Core.GAFClip { }

    public class GAFBakedMovieClip : GAFInternal.Core.GAFClip { }
}

namespace GAF.Objects
{
    // The scripts only import this namespace.
    internal static class Namespace { }
}

namespace GAF.Assets
{
    // The scripts only import this namespace.
    internal static class Namespace { }
}

namespace TestFairyUnity
{
    // Crash-report SDK: records that the session was started, and with which app token.
    public static class TestFairy
    {
        public static string appToken { get; private set; }
        public static bool started { get { return appToken != null; } }

        public static void begin(string APIKey) { appToken = APIKey; }

        internal static void Reset() { appToken = null; }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity = 0.036f;
    }
}
