/*
 * Keeps a shared handle to a child particle system and plays a burst whose particle cap is the
 * requested count, but never above 20.
 */
using UnityEngine;

public class TrainerParticlesXP : MonoBehaviour
{
    public static TrainerParticlesXP instance;
    private ParticleSystem particles;

    private void Awake()
    {
        instance = this;
        particles = GetComponentInChildren<ParticleSystem>();
    }

    public void Play()
    {
        Play(20);
    }

    public void Play(int count)
    {
        var main = particles.main;
        main.maxParticles = Mathf.Min(20, count);
        particles.Play();
    }
}
