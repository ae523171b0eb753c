using System.Collections;
using System.Collections.Generic;
using System;

namespace MathHelpers
{
	public static class Spiral2DIterator
	{
		public struct Result
		{
			public int x;
			public int y;
			public Result(int x, int y)
			{
				this.x = x;
				this.y = y;
			}
		}
		
		/// <summary>
		/// Yields the X by Y cells around (0,0) in spiral order, walking max(X,Y)^2 steps and
		/// skipping cells outside the area.
		/// </summary>
		public static IEnumerable<Result> Iterate(int X, int Y)
		{
			// X, Y : bounds
			
			if (X > 0 && Y > 0)
			{
				// init
				int x = 0;
				int y = 0;
				
				// next x / y
				int dx = 0;
				int dy = -1;
				
				int size = Math.Max(X, Y);
				int maxIterations = size * size;
				
				// bounds to filter out iterations out of inner map
				// inner map is when X and Y are odd numbers
				// so inner map is when -X/2 <= x <= X/2 && -Y/2 <= y <= Y/2
				// but we have to process only X * Y map
				int maxX = X / 2;
				int maxY = Y / 2;
				int minX = -X / 2 + (X + 1) % 2;
				int minY = -Y / 2 + (Y + 1) % 2;
				
				// iterate in spiral D -> R -> U -> L -> D -> R...
				// until we get all iterations
				for (int i = 0; i < maxIterations; ++i)
				{
					// filter x / y by bounds
					if (x >= minX && x <= maxX && y >= minY && y <= maxY)
					{
						yield return new Result(x, y);
					}
					
					// if (x ; y) is an angle of spiral
					// change dx / dy directions clockwise
					if (x == y || (x < 0 && x == -y) || (x > 0 && x == 1 - y))
					{
						int t = dx; dx = -dy; dy = t;
					}
					
					// get to next x / y
					x += dx;
					y += dy;
				}
			}
		}
	}
}
