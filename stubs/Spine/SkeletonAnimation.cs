// Stand-in for Spine's runtime (SkeletonAnimation, Spine.AnimationState): draws nothing and keeps
// the animation it was told to play, so a person can read it.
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
        public string animation;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            animation = animationName;
        }

        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
        }
    }
}
