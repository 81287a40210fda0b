/// <summary>
/// Sound kinds, sent over the network by their int position, with BedSex as 0.
/// </summary>
public enum SoundType
{
    BedSex,
    Cash_Add,
    Crash,
    Drink,
    Eat,
    Swing,
    Taxi,
    ThankYou,
    ToiletFlush
}
