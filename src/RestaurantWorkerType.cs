/// <summary>
/// Two worker kinds: Chef is 0, which is the default, and Waiter is 1.
/// </summary>
public enum RestaurantWorkerType
{
    Chef,
    Waiter
}
