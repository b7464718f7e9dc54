/// <summary>
/// Player character choices; SimpleGunBehavior deactivates its object unless PISTOL is chosen.
/// </summary>
public enum Characters
{
    PISTOL,
    KNIFE
}
