/*
 * Checks that FindRandomDirection, given the open ways and the current heading UP, avoids turning
 * back while another way is open.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MiscUtilTests
{
	[Fact]
	public void FindRandomDirectionNeverReversesWhileAnotherWayIsOpen()
	{
		Engine.Reset();
		// A fixed seed makes the 200 draws repeat from run to run.
		Engine.Seed(1);

		var seen = new HashSet<Character.Direction>();
		for (int i = 0; i < 200; i++)
		{
			var turnable = new List<Character.Direction> { Character.Direction.UP, Character.Direction.DOWN, Character.Direction.LEFT };
			var direction = MiscUtil.FindRandomDirection(ref turnable, Character.Direction.UP);
			Assert.NotEqual(Character.Direction.DOWN, direction);
			seen.Add(direction);
		}
		// Both forward ways are taken at random.
		Assert.Equal(new HashSet<Character.Direction> { Character.Direction.UP, Character.Direction.LEFT }, seen);

		var deadEnd = new List<Character.Direction> { Character.Direction.DOWN };
		// When reversing is the only way it is taken; with no way at all, UNDEFINED comes back.
		Assert.Equal(Character.Direction.DOWN, MiscUtil.FindRandomDirection(ref deadEnd, Character.Direction.UP));

		var none = new List<Character.Direction>();
		Assert.Equal(Character.Direction.UNDEFINED, MiscUtil.FindRandomDirection(ref none, Character.Direction.UP));
	}
}
