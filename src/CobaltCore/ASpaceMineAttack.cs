/*
 * Deals mine damage at one column. Artifacts adjust hurtAmount, which is then floored at zero; a
 * raycast at worldX decides whether the target ship takes normal damage, and a hit spawns the
 * non-cannon hit effect.
 */
using FSPRO;

namespace CobaltCore;

public class ASpaceMineAttack : CardAction
{
	public int hurtAmount;

	public bool targetPlayer;

	public int worldX;

	public override void Begin(G g, State s, Combat c)
	{
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
		{
			// Adds onto the field itself, so each artifact's modifier accumulates into hurtAmount
			// and the icon afterwards shows the adjusted value.
			hurtAmount += artifact.ModifySpaceMineDamage(s, s.route as Combat, targetPlayer);
		}
		if (hurtAmount < 0)
		{
			hurtAmount = 0;
		}
		Ship targetShip = (targetPlayer ? s.ship : c.otherShip);
		RaycastResult raycastResult = CombatUtils.RaycastGlobal(c, targetShip, fromPlayer: true, worldX);
		DamageDone damageDone = null;
		if (raycastResult.hitShip)
		{
			damageDone = targetShip.NormalDamage(s, c, hurtAmount, worldX);
		}
		if (damageDone != null)
		{
			EffectSpawner.NonCannonHit(g, targetPlayer, raycastResult, damageDone);
			if (!raycastResult.hitShip)
			{
				Audio.Play(Event.Hits_HitHurt);
			}
		}
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_hurt, hurtAmount, Colors.hurt);
	}
}
