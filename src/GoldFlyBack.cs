/// <summary>
/// Handlers get the GoldFlyMono instance as their only argument.
/// </summary>
public delegate void GoldFlyBack(GoldFlyMono fly);
