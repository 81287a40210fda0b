/// <summary>
/// The three kinds of advertisement, numbered 0 to 2.
/// </summary>
public enum AdvertisementType
{
    Billboard,
    Plane,
    Worker
}
