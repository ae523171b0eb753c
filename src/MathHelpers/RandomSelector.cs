/*
 * Picks an index by weight, drawing over [0, sum) when the weights total more than 1. With a
 * smaller total, such as 0.2 and 0.3, draws of 0.5 or more return -1.
 */
using System;
using Random = UnityEngine.Random;

namespace MathHelpers
{
	public static class RandomSelector
	{
		public static int SelectFrom(params float[] probabilities)
		{
			if (probabilities != null)
			{
				float sum = 0;

				foreach (var p in probabilities)
				{
					sum += p;
				}

				float randomValue = sum > 1f ? Random.Range(0f, sum) : Random.value;

				float probSum = 0;
				
				for (int i = 0; i < probabilities.Length; ++i)
				{
					if (randomValue >= probSum && randomValue < probSum + probabilities[i])
						return i;

					probSum += probabilities[i];
				}
			}

			return -1;
		}
	}
}
