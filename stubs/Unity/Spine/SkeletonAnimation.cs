// Stand-in for the Spine runtime's Unity components (namespace Spine.Unity): SkeletonDataAsset, SkeletonRenderer, SkeletonAnimation.
namespace Spine.Unity
{
    /// <summary>The exported skeleton data: an asset that carries only its name here.</summary>
    public class SkeletonDataAsset : UnityEngine.Object
    {
        public void Clear()
        {
        }
    }

    public class SkeletonRenderer : UnityEngine.MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        [System.NonSerialized] private Skeleton skel;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        public Skeleton skeleton
        {
            get { return skel ?? (skel = new Skeleton()); }
        }

        public virtual void Initialize(bool overwrite)
        {
            if (overwrite || skel == null)
            {
                skel = new Skeleton();
            }
        }

        public virtual void ClearState()
        {
        }
    }

    /// <summary>Plays its AnimationState in real time, scaled by timeScale, while it is active.</summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        public bool loop;
        public float timeScale = 1f;
        [UnityEngine.SerializeField] private string _animationName;
        [System.NonSerialized] private AnimationState animationState;

        public AnimationState state
        {
            get
            {
                if (animationState == null)
                {
                    Initialize(false);
                }
                return animationState;
            }
        }

        public AnimationState AnimationState
        {
            get { return state; }
        }

        /// <summary>Setting a different name plays it on track 0 with the current loop flag; an empty name clears the tracks.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                if (value == AnimationName)
                {
                    return;
                }
                _animationName = value;
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTracks();
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        /// <summary>A new AnimationState (earlier event subscriptions are dropped), starting the serialized animation name if any.</summary>
        public override void Initialize(bool overwrite)
        {
            if (!overwrite && animationState != null)
            {
                return;
            }
            base.Initialize(overwrite);
            animationState = new AnimationState();
            if (!string.IsNullOrEmpty(_animationName))
            {
                animationState.SetAnimation(0, _animationName, loop);
            }
        }

        public override void ClearState()
        {
            state.ClearTracks();
        }

        private void Awake()
        {
            Initialize(false);
        }

        private void Update()
        {
            state.Update(UnityEngine.Time.deltaTime * timeScale);
        }
    }
}
