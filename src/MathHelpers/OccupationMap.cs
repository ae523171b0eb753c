/*
 * Keeps a per-cell count of how many placed rectangles cover each cell of a sizeX by sizeY grid,
 * stored as map[x, y]. Add and Remove raise and lower the counts over a rectangle clipped to the
 * grid, so each Remove must match an earlier Add to restore the counts. IsOccupied and MaxOccupied
 * read those counts, and an invalid map reports zero occupancy everywhere.
 */
namespace MathHelpers
{
	using System;

	public struct OccupationMap
	{
		int[,] map;

		public OccupationMap(int sizeX, int sizeY)
		{
			if (sizeX > 0 && sizeY > 0)
				map = new int[sizeX, sizeY];
			else
				map = null;
		}

		public bool valid
		{
			get
			{
				return map != null;
			}
		}

		public void Reset()
		{
			if (map != null)
			{
				int sizeX = map.GetLength(0);
				int sizeY = map.GetLength(1);
				
				for (int i = 0; i < sizeX; ++i)
				{
					for (int j = 0; j < sizeY; ++j)
					{
						map[i, j] = 0;
					}
				}
			}
		}

		public void Resize(int sizeX, int sizeY)
		{
			if (sizeX > 0 && sizeY > 0)
			{
				if (map != null)
				{
					int[,] newMap = new int[sizeX, sizeY];

					int oldSizeY = map.GetLength(1);
					int newSizeY = newMap.GetLength(1);
					int copySizeY = Math.Min(oldSizeY, newSizeY);
					
					// Array.Copy treats the 2D array as flat with y varying fastest, so each x row
					// of copySizeY counts moves from offset i * oldSizeY to i * newSizeY. For
					// example, resizing 3x4 to 2x5 copies row 1 from index 4 to index 5.
					int copySizeX = Math.Min(map.GetLength(0), newMap.GetLength(0));
					
					for (int i = 0; i < copySizeX; ++i)
						Array.Copy(map, i * oldSizeY, newMap, i * newSizeY, copySizeY);
					
					map = newMap;
				}
				else
				{
					map = new int[sizeX, sizeY];
				}
			}
			else
			{
				map = null;
			}
		}

		public void Add(int x, int y, int sizeX, int sizeY)
		{
			if (map != null && sizeX > 0 && sizeY > 0)
			{
				int startX = Math.Max(x, 0);
				int startY = Math.Max(y, 0);
				int endX = Math.Min(x + sizeX, map.GetLength(0));
				int endY = Math.Min(y + sizeY, map.GetLength(1));
				
				for (int i = startX; i < endX; ++i)
				{
					for (int j = startY; j < endY; ++j)
					{
						map[i, j] += 1;
					}
				}
			}
		}
		public void Remove(int x, int y, int sizeX, int sizeY)
		{
			if (map != null && sizeX > 0 && sizeY > 0)
			{
				int startX = Math.Max(x, 0);
				int startY = Math.Max(y, 0);
				int endX = Math.Min(x + sizeX, map.GetLength(0));
				int endY = Math.Min(y + sizeY, map.GetLength(1));
				
				for (int i = startX; i < endX; ++i)
				{
					for (int j = startY; j < endY; ++j)
					{
						map[i, j] -= 1;
					}
				}
			}
		}
		/// <summary>
		/// A cell counts as occupied only when its count exceeds limit; with limit 1, an area
		/// covered once is still free and an area covered twice is not.
		/// </summary>
		public bool IsOccupied(int x, int y, int sizeX, int sizeY, int limit = 0)
		{
			if (map != null && sizeX > 0 && sizeY > 0)
			{
				int startX = Math.Max(x, 0);
				int startY = Math.Max(y, 0);
				int endX = Math.Min(x + sizeX, map.GetLength(0));
				int endY = Math.Min(y + sizeY, map.GetLength(1));
				
				for (int i = startX; i < endX; ++i)
				{
					for (int j = startY; j < endY; ++j)
					{
						if (map[i, j] > limit)
							return true;
					}
				}
				
				return false;
			}
			else
				return false;
		}

		public int MaxOccupied(int x, int y, int sizeX, int sizeY)
		{
			int maxOccupied = 0;

			if (map != null && sizeX > 0 && sizeY > 0)
			{
				int startX = Math.Max(x, 0);
				int startY = Math.Max(y, 0);
				int endX = Math.Min(x + sizeX, map.GetLength(0));
				int endY = Math.Min(y + sizeY, map.GetLength(1));
				
				for (int i = startX; i < endX; ++i)
				{
					for (int j = startY; j < endY; ++j)
					{
						if (map[i, j] > maxOccupied)
							maxOccupied = map[i, j];
					}
				}
			}

			return maxOccupied;
		}
	}
}
