/// <summary>
/// A serializable class with no fields, so instances hold no data.
/// </summary>
[System.Serializable]
public class RandomEvent
{
}
