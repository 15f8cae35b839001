// Stand-in for the Spine runtime (spine-csharp): the animation state of a skeleton, its track entries and events.
// Animations are only names with durations; a non-looping one fires one event named after it halfway through
// and Complete at its end (then holds there); a looping one fires Complete at the end of every loop.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;

        public string Name { get { return name; } }
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        public float trackTime;
        public bool eventFired;
        public bool completed;

        public Animation Animation { get { return animation; } }
    }

    public class EventData
    {
        public string name;

        public string Name { get { return name; } }
    }

    public class Event
    {
        public EventData data;

        public EventData Data { get { return data; } }

        public override string ToString()
        {
            return data.name;
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public List<TrackEntry> tracks = new List<TrackEntry>();

        // Gives the duration of an animation by name (the skeleton's data asset); 1 s when not set.
        public System.Func<string, float> durationOf;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry();
            entry.animation = new Animation();
            entry.animation.name = animationName;
            entry.animation.duration = durationOf != null ? durationOf(animationName) : 1f;
            entry.loop = loop;
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null || entry.completed)
                    continue;
                float duration = entry.animation.duration;
                entry.trackTime += delta;
                if (entry.loop)
                {
                    if (entry.trackTime >= duration)
                    {
                        entry.trackTime = duration > 0f ? entry.trackTime % duration : 0f;
                        if (Complete != null)
                            Complete(entry);
                    }
                    continue;
                }
                if (!entry.eventFired && entry.trackTime >= duration * 0.5f)
                {
                    entry.eventFired = true;
                    if (Event != null)
                    {
                        Spine.Event e = new Spine.Event();
                        e.data = new EventData();
                        e.data.name = entry.animation.name;
                        Event(entry, e);
                    }
                    // A handler may have started another animation on this track.
                    if (GetCurrent(i) != entry)
                        continue;
                }
                if (entry.trackTime >= duration)
                {
                    entry.trackTime = duration;
                    entry.completed = true;
                    if (Complete != null)
                        Complete(entry);
                }
            }
        }
    }
}
