/// <summary>
/// The two job kinds, fuel and oil, with the values 0 and 1.
/// </summary>
public enum JobType
{
    Fuel,
    Oil
}
