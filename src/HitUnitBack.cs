/// <summary>
/// Callback type whose handlers take a single BUnitbase and return nothing.
/// </summary>
public delegate void HitUnitBack(BUnitbase unit);
