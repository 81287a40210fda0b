public partial class Modification
{
    /// <summary>
    /// The paint data of this modification: mesh renderer entries and colours.
    /// </summary>
    public ModificationPaint modificationPaint;
}
