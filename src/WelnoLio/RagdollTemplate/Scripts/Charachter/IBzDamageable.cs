namespace WelnoLio.RagdollTemplate.Scripts.Charachter
{
    /// <summary>
    /// Something whose health, from 0 to 1, items can read and raise.
    /// </summary>
    public interface IBzDamageable
    {
        float Health { get; set; }

        bool IsFullHealth();
    }
}
