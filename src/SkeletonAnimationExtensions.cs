/// <summary>
/// The characters' own moves on their Spine skeletons.
/// </summary>
public static class SkeletonAnimationExtensions
{
    public static void walk(this SkeletonAnimation skeleton)
    {
        skeleton.state.SetAnimation(0, "walk", true);
    }

    public static void stand(this SkeletonAnimation skeleton)
    {
        skeleton.state.SetAnimation(0, "stand", true);
    }

    /// <summary>
    /// A jump that goes back to walking.
    /// </summary>
    public static void jump(this SkeletonAnimation skeleton)
    {
        skeleton.state.SetAnimation(0, "jump", false);
        skeleton.state.AddAnimation(0, "walk", true, 0);
    }
}
