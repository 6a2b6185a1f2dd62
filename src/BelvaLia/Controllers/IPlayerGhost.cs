namespace BelvaLia.Controllers
{
    /// <summary>
    /// Follows the current player: told when one is spawned and when it is gone.
    /// </summary>
    public interface IPlayerGhost
    {
        void SetPlayer(PlayerController player);
        void DeletePlayer(PlayerController player);
    }
}
