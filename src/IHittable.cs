/// <summary>
/// Contract for anything that can take damage; TakeDamage takes no arguments.
/// </summary>
public interface IHittable
{
    void TakeDamage();
}
