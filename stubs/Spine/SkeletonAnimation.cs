// Stand-in for spine-unity: the SkeletonAnimation component and its SkeletonDataAsset. No mesh is drawn;
// every live, enabled and active SkeletonAnimation advances its animation state once a frame on scaled time
// (UnityEngine.Player.onFrame).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public float r = 1f, g = 1f, b = 1f, a = 1f;
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        // Seconds per animation name; an animation not listed lasts 1 s.
        public Dictionary<string, float> durations = new Dictionary<string, float>();

        public float GetDuration(string animationName)
        {
            float d;
            if (animationName != null && durations.TryGetValue(animationName, out d))
                return d;
            return 1f;
        }

        public void SetDuration(string animationName, float seconds)
        {
            durations[animationName] = seconds;
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        static List<SkeletonAnimation> live = new List<SkeletonAnimation>();

        static SkeletonAnimation()
        {
            Player.onFrame += UpdateAll;
        }

        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public bool loop;
        // The animation played when the skeleton is initialized.
        [SerializeField] string _animationName;

        [System.NonSerialized] Spine.AnimationState _state;
        [System.NonSerialized] Skeleton _skeleton;
        [System.NonSerialized] bool initialized;

        public Spine.AnimationState state
        {
            get
            {
                if (_state == null)
                {
                    _state = new Spine.AnimationState();
                    _state.durationOf = DurationOf;
                }
                return _state;
            }
        }

        public Skeleton skeleton
        {
            get
            {
                if (_skeleton == null)
                    _skeleton = new Skeleton();
                return _skeleton;
            }
        }

        // The animation on track 0; setting it plays that animation (looping as `loop` says) unless it is playing.
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.animation.name;
            }
            set
            {
                _animationName = value;
                if (value == AnimationName)
                    return;
                if (string.IsNullOrEmpty(value))
                    state.ClearTracks();
                else
                    state.SetAnimation(0, value, loop);
            }
        }

        float DurationOf(string animationName)
        {
            return skeletonDataAsset != null ? skeletonDataAsset.GetDuration(animationName) : 1f;
        }

        void Awake()
        {
            live.Add(this);
            Initialize(false);
        }

        // Back to the data asset's start: skin and colours reset, the start animation from its beginning.
        // The state (and so the handlers on it) is kept.
        public void Initialize(bool overwrite)
        {
            if (initialized && !overwrite)
                return;
            initialized = true;
            _skeleton = new Skeleton();
            state.ClearTracks();
            if (!string.IsNullOrEmpty(_animationName))
                state.SetAnimation(0, _animationName, loop);
        }

        static void UpdateAll()
        {
            float dt = Time.deltaTime;
            live.RemoveAll(s => s == null);
            SkeletonAnimation[] now = live.ToArray();
            for (int i = 0; i < now.Length; i++)
            {
                SkeletonAnimation s = now[i];
                if (s != null && s.enabled && s.gameObject.activeInHierarchy)
                    s.state.Update(dt);
            }
        }
    }
}

namespace Spine.Unity.Modules
{
    // The death fling: throws the body up and away from the side it was hit on.
    public class ExplosionRagdoll2D : MonoBehaviour
    {
        public bool isLeft;
        public float speed = 4f;

        public void Apply()
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            if (body != null)
                body.velocity = new Vector2(isLeft ? speed : -speed, speed * 1.5f);
        }
    }
}

namespace Spine.Unity.Examples
{
}
