/// <summary>
/// Movement hook that receives the squared distance to the player, not the plain distance.
/// </summary>
public interface IEnemyMovement
{
	void updateMovement(float _sqrdistanceToPlayer);
}
