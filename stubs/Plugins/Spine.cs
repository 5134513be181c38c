// Stands in for the Spine runtime (Spine, Spine.Unity): a skeleton animation on a UI object, with only the
// animation state the Texas table sets (speed and the animation playing); nothing is drawn.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public float TimeScale = 1f;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry();
        }
    }

    public class TrackEntry
    {
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        private readonly Spine.AnimationState mState = new Spine.AnimationState();

        public Spine.AnimationState AnimationState
        {
            get { return mState; }
        }
    }
}
