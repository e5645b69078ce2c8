// Stand-in for the Spine runtime (namespace Spine): AnimationState, TrackEntry, Animation, Skeleton (timing only; nothing is posed or drawn).
using System.Collections.Generic;

namespace Spine
{
    /// <summary>Every animation lasts one second: nothing in the project gives another length.</summary>
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }
        public float Duration { get; }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool loop;
        internal float delay;
        internal float trackTime;
        internal TrackEntry next;

        public Animation Animation
        {
            get { return animation; }
        }
    }

    public class Skeleton
    {
        public void SetSlotsToSetupPose()
        {
        }
    }

    /// <summary>
    /// Tracks of playing entries, each with a queue. Complete fires each time an entry's time
    /// passes the end of its animation (every loop for looping entries); a queued entry starts
    /// once the entry before it has played for its delay (from its beginning if it was queued late).
    /// </summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        internal const float DefaultDuration = 1f;

        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            return tracks[trackIndex] = NewEntry(animationName, loop, 0f);
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = trackIndex < tracks.Count ? tracks[trackIndex] : null;
            if (last == null)
            {
                TrackEntry first = SetAnimation(trackIndex, animationName, loop);
                first.delay = delay;
                return first;
            }
            while (last.next != null)
            {
                last = last.next;
            }
            if (delay <= 0f)
            {
                float d = last.animation.Duration;
                delay += last.loop ? d * (1 + (int)(last.trackTime / d)) : System.Math.Max(d, last.trackTime);
            }
            return last.next = NewEntry(animationName, loop, delay);
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry cur = tracks[i];
                if (cur == null)
                {
                    continue;
                }
                float d = delta;
                if (cur.delay > 0f)
                {
                    cur.delay -= d;
                    if (cur.delay > 0f)
                    {
                        continue;
                    }
                    d = -cur.delay;
                    cur.delay = 0f;
                }
                float last = cur.trackTime;
                cur.trackTime += d;
                float dur = cur.animation.Duration;
                bool complete = cur.loop ? (int)(last / dur) < (int)(cur.trackTime / dur) : last < dur && cur.trackTime >= dur;
                if (cur.next != null && cur.trackTime >= cur.next.delay)
                {
                    cur.next.trackTime = System.Math.Min(cur.trackTime - cur.next.delay, d);
                    cur.next.delay = 0f;
                    tracks[i] = cur.next;
                }
                if (complete)
                {
                    Complete?.Invoke(cur);
                }
            }
        }

        private static TrackEntry NewEntry(string animationName, bool loop, float delay)
        {
            return new TrackEntry { animation = new Animation(animationName, DefaultDuration), loop = loop, delay = delay };
        }
    }
}
