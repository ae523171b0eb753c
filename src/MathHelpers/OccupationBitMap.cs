/*
 * Tracks which cells of a sizeX by sizeY grid are occupied, one bit per cell in a flat BitArray at
 * index y * sizeX + x. Area calls clip the rectangle to the grid, and a map with a non-positive
 * size is invalid and treats every area as free. As a struct it carries its sizes with each copy,
 * so Resize must be called on the stored field.
 */
namespace MathHelpers
{
	using System;
	using System.Collections;
	
	public struct OccupationBitMap
	{
		BitArray map;
		
		int sizeX_;
		int sizeY_;
		
		public OccupationBitMap(int sizeX, int sizeY)
		{
			sizeX_ = sizeX;
			sizeY_ = sizeY;
			
			if (sizeX > 0 && sizeY > 0)
				map = new BitArray(sizeX * sizeY, false);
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

		public int sizeX { get { return sizeX_; } }
		public int sizeY { get { return sizeY_; } }
		
		public void Reset(bool value = false)
		{
			if (map != null)
			{
				map.SetAll(value);
			}
		}
		
		/// <summary>
		/// Returns false only when the size is unchanged. Overlapping cells keep their bits: going
		/// from 4x3 to 2x5 copies a 2x3 block, moving cell (1,2) from old index 9 to new index 5.
		/// </summary>
		public bool Resize(int sizeX, int sizeY)
		{
			if (sizeX > 0 && sizeY > 0)
			{
				if (sizeX != sizeX_ || sizeY != sizeY_)
				{
					if (map != null)
					{
						BitArray newMap = new BitArray(sizeX * sizeY, false);
						
						int copySizeX = Math.Min(this.sizeX_, sizeX);
						int copySizeY = Math.Min(this.sizeY_, sizeY);
						
						for (int j = 0; j < copySizeY; ++j)
						{
							for (int i = 0; i < copySizeX; ++i)
							{
								newMap.Set(j * sizeX + i, map.Get(j * this.sizeX_ + i));
							}
						}
						
						map = newMap;
					}
					else
					{
						map = new BitArray(sizeX * sizeY, false);
					}
					
					sizeX_ = sizeX;
					sizeY_ = sizeY;
				}
				else
				{
					return false;
				}
			}
			else
			{
				map = null;
				sizeX_ = 0;
				sizeY_ = 0;
			}
			
			return true;
		}
		
		public void Set(int x, int y, int areaSizeX, int areaSizeY, bool value)
		{
			if (map != null && areaSizeX > 0 && areaSizeY > 0)
			{
				// Clipping example: x -1 with areaSizeX 3 on a width of 4 covers columns 0 and 1.
				int startX = Math.Max(x, 0);
				int startY = Math.Max(y, 0);
				int endX = Math.Min(x + areaSizeX, sizeX_);
				int endY = Math.Min(y + areaSizeY, sizeY_);
				
				for (int j = startY; j < endY; ++j)
				{
					for (int i = startX; i < endX; ++i)
					{
						map.Set(j * sizeX_ + i, value);
					}
				}
			}
		}

		public bool IsOccupied(int x, int y, int areaSizeX, int areaSizeY)
		{
			if (map != null && areaSizeX > 0 && areaSizeY > 0)
			{
				int startX = Math.Max(x, 0);
				int startY = Math.Max(y, 0);
				int endX = Math.Min(x + areaSizeX, sizeX_);
				int endY = Math.Min(y + areaSizeY, sizeY_);
				
				for (int j = startY; j < endY; ++j)
				{
					for (int i = startX; i < endX; ++i)
					{
						if (map.Get(j * sizeX_ + i))
							return true;
					}
				}
				
				return false;
			}
			else
				return false;
		}
	}
}
