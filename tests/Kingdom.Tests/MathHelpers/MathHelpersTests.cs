/*
 * Unit tests for the occupancy grids, the weighted random selector and the spiral iterator. Each
 * test builds its own objects, and only the random test touches shared state, by seeding Unity's
 * generator.
 */
using System.Linq;
using MathHelpers;
using Xunit;

namespace Kingdom.Tests.MathHelpers
{
	public class MathHelpersTests
	{
		[Fact]
		public void OccupationBitMapSetsClippedAreasAndResizeKeepsTheTopLeftRegion()
		{
			var map = new OccupationBitMap(4, 3);
			// A 5x5 area at (3,2) on a 4x3 map is clipped to the single corner cell, so a query
			// that overhangs the map on every side still finds it.
			map.Set(3, 2, 5, 5, true);
			Assert.True(map.IsOccupied(3, 2, 1, 1));
			Assert.False(map.IsOccupied(0, 0, 3, 3));
			Assert.True(map.IsOccupied(-2, -2, 10, 10));

			map.Set(1, 0, 1, 1, true);
			// Resizing to the current size reports no change. At 2x5, cell (1,0) survives, while
			// the clipped corner falls outside and the added rows are empty.
			Assert.False(map.Resize(4, 3));
			Assert.True(map.Resize(2, 5));
			Assert.True(map.IsOccupied(1, 0, 1, 1));
			Assert.False(map.IsOccupied(0, 1, 2, 4));

			// A zero width makes the map invalid, and every query on it is false.
			Assert.True(map.Resize(0, 5));
			Assert.False(map.valid);
			Assert.Equal(0, map.sizeX);
			Assert.False(map.IsOccupied(0, 0, 1, 1));
		}

		[Fact]
		public void OccupationMapCountsOccupantsAgainstTheLimitAndKeepsCellsOnResize()
		{
			var map = new OccupationMap(3, 4);
			map.Add(0, 0, 2, 2);
			map.Add(1, 1, 5, 5);
			// Cell (1,1) is covered by both areas, so the maximum count over the map is 2.
			Assert.Equal(2, map.MaxOccupied(0, 0, 3, 4));
			Assert.True(map.IsOccupied(1, 1, 1, 1));
			// The fifth argument is a count the cell must exceed: (1,1) holds 2, so a limit of 2
			// gives false and a limit of 1 gives true, while (0,0) holds 1.
			Assert.False(map.IsOccupied(1, 1, 1, 1, 2));
			Assert.True(map.IsOccupied(1, 1, 1, 1, 1));
			Assert.False(map.IsOccupied(0, 0, 1, 1, 1));
			Assert.Equal(0, map.MaxOccupied(10, 10, 2, 2));

			// Removing the same clipped area undoes only the second add, which leaves column 2
			// empty.
			map.Remove(1, 1, 5, 5);
			Assert.Equal(1, map.MaxOccupied(0, 0, 3, 4));
			Assert.False(map.IsOccupied(2, 1, 1, 3));

			// The counts in the overlap survive the resize, and the new rows start at zero.
			map.Resize(2, 6);
			Assert.Equal(1, map.MaxOccupied(1, 1, 1, 1));
			Assert.Equal(0, map.MaxOccupied(0, 2, 2, 4));

			// On a zero-size map, Add is ignored rather than throwing.
			var empty = new OccupationMap(0, 3);
			empty.Add(0, 0, 1, 1);
			Assert.False(empty.valid);
			Assert.False(empty.IsOccupied(0, 0, 1, 1));
		}

		[Fact]
		public void RandomSelectorPicksByWeightOrLeavesTheRemainder()
		{
			// A fixed seed makes the 4000 draws repeat exactly.
			UnityEngine.Random.InitState(7);
			int[] weighted = new int[2];
			int remainder = 0;
			for (int i = 0; i < 4000; ++i)
			{
				// Weights 1 and 3 give index 1 about 3/4 of the time. Weights totalling 0.5 return
				// -1 for roughly the other half.
				weighted[RandomSelector.SelectFrom(1f, 3f)]++;
				if (RandomSelector.SelectFrom(0.2f, 0.3f) == -1)
					remainder++;
			}
			Assert.InRange(weighted[1] / 4000f, 0.7f, 0.8f);
			Assert.InRange(remainder / 4000f, 0.45f, 0.55f);
			Assert.Equal(-1, RandomSelector.SelectFrom(null));
		}

		[Theory]
		[InlineData(3, 3)]
		[InlineData(4, 4)]
		[InlineData(4, 3)]
		[InlineData(2, 5)]
		[InlineData(3, 4)]
		public void Spiral2DIteratorYieldsExactlyTheXByYCells(int sizeX, int sizeY)
		{
			// The data covers square, wide and tall shapes. Each must start at (0,0), visit every
			// cell exactly once and span every row and column.
			var cells = Spiral2DIterator.Iterate(sizeX, sizeY).Select(r => (r.x, r.y)).ToList();
			Assert.Equal((0, 0), cells[0]);
			Assert.Equal(sizeX * sizeY, cells.Distinct().Count());
			Assert.Equal(sizeX * sizeY, cells.Count);
			Assert.Equal(sizeX, cells.Select(c => c.Item1).Distinct().Count());
			Assert.Equal(sizeY, cells.Select(c => c.Item2).Distinct().Count());
			Assert.Empty(Spiral2DIterator.Iterate(0, 3));
		}
	}
}
