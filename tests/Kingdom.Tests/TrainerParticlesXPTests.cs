/*
 * Builds a TrainerParticlesXP with a "particles" child and checks that a burst of 50 is capped at
 * 20, that 5 passes unchanged and that each play is counted. UnityHost is reset around the test.
 */
using UnityEngine;
using Xunit;

namespace Kingdom.Tests
{
	public class TrainerParticlesXPTests : System.IDisposable
	{
		public TrainerParticlesXPTests()
		{
			UnityHost.Reset();
		}

		public void Dispose()
		{
			UnityHost.Reset();
		}

		[Fact]
		public void BurstIsCappedAtTwenty()
		{
			var root = new GameObject("TrainerParticlesXP");
			var child = new GameObject("particles");
			child.transform.SetParent(root.transform, false);
			var particles = child.AddComponent<ParticleSystem>();
			root.AddComponent<TrainerParticlesXP>();

			TrainerParticlesXP.instance.Play(50);
			Assert.Equal(20, particles.lastBurst);
			TrainerParticlesXP.instance.Play(5);
			Assert.Equal(5, particles.lastBurst);
			Assert.Equal(2, particles.playCount);
		}
	}
}
