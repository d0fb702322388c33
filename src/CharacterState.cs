/// <summary>
/// The zombie's states, each played by ZombieLean with its animation.
/// </summary>
public enum CharacterState {
    Idle,
    IdleEating,
    IdleBreak,
    Walk1,
    Walk2,
    Attack1,
    Attack2,
    Hit,
    FallDown,
    Die,
    Dead,
    Getup1,
    Getup2,
    Climb
}
