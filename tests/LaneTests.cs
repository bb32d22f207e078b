/*
 * Checks that a Lane holds at most two planes, logs a host error on a third add or an extra
 * remove, and is free only when empty; tests run one at a time because Host state is shared.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaneTests
{
	[Fact]
	public void ALaneHoldsTwoPlanesAndIsFreeOnlyWhenBothSlotsAreEmpty()
	{
		// Host.Errors is static and shared between tests, so it is cleared first for the
		// exact-sequence asserts below.
		Host.Errors.Clear();
		Lane lane = new Lane();
		Assert.True(lane.IsFree());

		lane.AddEnemy();
		Assert.False(lane.IsFree());
		lane.AddEnemy();
		lane.AddEnemy();
		Assert.Equal(new[] { "plane has no slot!" }, Host.Errors);

		lane.RemoveEnemy();
		Assert.False(lane.IsFree());
		lane.RemoveEnemy();
		Assert.True(lane.IsFree());
		lane.RemoveEnemy();
		Assert.Equal(new[] { "plane has no slot!", "no plane in slot!" }, Host.Errors);
		Assert.True(lane.IsFree());
	}
}
