// Stand-in for Spine's runtime (SkeletonAnimation, Spine.AnimationState): draws nothing and keeps
// the animation it was told to play, and the one queued after it, so a person can read them.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public float timeScale = 1;
    public Spine.AnimationState state = new Spine.AnimationState();
}

namespace Spine
{
    public class AnimationState
    {
        public string animation, next;
        public bool loop;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            animation = animationName;
            this.loop = loop;
            next = null;
        }

        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            next = animationName;
        }
    }
}
