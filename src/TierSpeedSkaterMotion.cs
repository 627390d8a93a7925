/// <summary>
/// Subclasses SkaterMotion without adding or overriding anything, so it behaves identically.
/// </summary>
public class TierSpeedSkaterMotion : SkaterMotion
{
}
