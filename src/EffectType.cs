/// <summary>
/// The two kinds of effect an EffectData entry can carry.
/// </summary>
public enum EffectType
{
    Ball_Hop,
    SpendCash
}
