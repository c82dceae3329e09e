/*
 * Defines an enemy character that dies on contact with Missile, Bomb or Obstacle tags and respawns
 * at startCell after respawnDuration, 0.1 faster each time. Two greedy steering helpers pick, from
 * the turnable directions, the one whose next cell is nearest to or farthest from the player's
 * cell. Both skip a reversal of the current heading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : Character {
	public float respawnDuration = 5.0f;
    /// <summary>
    /// Cell distance within which the enemy chases the player, or runs from a powered-up one.
    /// </summary>
    public int rangeToAttackOrRun = 10;

	protected override void OnTriggerEnter (Collider other) {
		if (other.tag == "Missile" || other.tag == "Bomb" || other.tag == "Obstacle") {
			Die();
		} else {
			base.OnTriggerEnter (other);
		}
	}

	public Direction FindDirectionCloserToPlayer (Vector2 playerCellPos, ref List<Direction> turnableDirections) {

        if (turnableDirections.Count == 0)
        {
            return Direction.UNDEFINED;
        }

        Direction opposite = MiscUtil.FindOppositeDirection(currentHeading);

        // If every entry is the reversal, for example heading UP with only [DOWN] turnable, the
        // first entry is returned and the enemy turns back. Because the comparison is strict, ties
        // keep the earlier entry.
        Direction decision = turnableDirections[0];
		float nearestDistance = 1000000;

		for (int i = 0; i < turnableDirections.Count; i++) {
            if (opposite == turnableDirections[i])
            {
                continue;
            }

			Vector2 dest = MiscUtil.FindDestinationCell (currentCell, turnableDirections [i]);
			int distance = MiscUtil.ComputeCellDistance (dest, playerCellPos);
			if (distance < nearestDistance) {
				nearestDistance = distance;
				decision = turnableDirections [i];
			}
		}

		return decision;
	}

	public Direction FindDirectionFurtherFromPlayer(Vector2 playerCellPos, ref List<Direction> turnableDirections)
    {
        if (turnableDirections.Count == 0)
        {
            return Direction.UNDEFINED;
        }

        Direction opposite = MiscUtil.FindOppositeDirection(currentHeading);

        Direction decision = turnableDirections[0];
        // Starts at 0, so a candidate at distance 0 never replaces the first entry.
        float farthestDistance = 0;

        for (int i = 0; i < turnableDirections.Count; i++)
        {
            if (opposite == turnableDirections[i])
            {
                continue;
            }

            Vector2 dest = MiscUtil.FindDestinationCell(currentCell, turnableDirections[i]);
            int distance = MiscUtil.ComputeCellDistance(dest, playerCellPos);
            if (distance > farthestDistance)
            {
                farthestDistance = distance;
                decision = turnableDirections[i];
            }
        }

        return decision;
    }

	public override void Die () {
		// Stops repeated hits on a dead enemy from replaying the sound or starting another
		// respawn.
		if (state == State.DEAD) {
			return;
		}

		base.Die ();
        Singleton<SoundManager>.Instance.PlayClipAtPosition(Singleton<SoundManager>.Instance.characterDieSound, transform.position, 20, 100);
		// Started after base.Die has run StopAllCoroutines, so this timer is not cancelled.
		StartCoroutine (ReSpawn (this.respawnDuration));
	}

	public IEnumerator ReSpawn (float afterDuration) {
		yield return new WaitForSeconds (afterDuration);
		// Speed builds up across respawns because Start does not run again: with startSpeed 5 it
		// becomes 5.1, then 5.2.
		speed += 0.1f;
		ShowUpAtCell (this.startCell, cellSize);
	}
}
