/// <summary>
/// Handlers get the GlodFlyMono instance as their only argument.
/// </summary>
public delegate void GoldFlyBack(GlodFlyMono fly);
