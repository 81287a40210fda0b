/// <summary>
/// Serializable group of part items, with a setEmpty flag beside the list.
/// </summary>
[System.Serializable]
public class ModificationPart
{
    public bool setEmpty;
    public ModificationPartItem[] parts;
}
