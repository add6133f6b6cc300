/// <summary>
/// Medal of an achievement; the value indexes AchievementDisplayer.bron_silv_gold.
/// </summary>
public enum Achievement
{
    Bronze,
    Silver,
    Gold
}
