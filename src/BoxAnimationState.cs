/// <summary>
/// Four states, from OffScreen through SlidingIn and OnScreen to SlidingOut.
/// </summary>
public enum BoxAnimationState { OffScreen, SlidingIn, OnScreen, SlidingOut }
