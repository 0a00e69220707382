/// <summary>
/// Eight bullet behaviours, numbered 0 to 7 in declaration order.
/// </summary>
public enum eBulletType
{
    StuckBullet,
    PierceBullet,
    WaveBullet,
    ParabolaBullet,
    StrikeBullet,
    Boomerang,
    MultiShot,
    ContinualBullet
}
