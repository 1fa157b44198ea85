/// <summary>
/// Eleven CG animation kinds, numbered from zero in declaration order.
/// </summary>
public enum CgAnimType
{
    transform,
    run,
    transform_car,
    normal,
    hit,
    jump,
    die,
    fire_1,
    fire_2,
    lie,
    bee_fire
}
