/*
 * A fixed price made of a currency type, an amount and a level. GetSprite builds a new Sprite from
 * the type's name on every call.
 */
using UnityEngine;

namespace Data
{
	public class Cost
	{
		public enum CostType
		{
			CoinsOnly
		}

		public CostType type { get; private set; }
		public int value { get; private set; }
		public int level { get; private set; }

		public Cost(CostType type, int value, int level)
		{
			this.type = type;
			this.value = value;
			this.level = level;
		}

		public Sprite GetSprite()
		{
			return new Sprite(type.ToString());
		}
	}
}
