/*
 * Draws hand-placed particles: AddParticle stores each one with a lifetime of 1, size defaultPSize
 * and the given colour, and Update replaces the particle system's contents with the whole stored
 * list every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleTest : MonoBehaviour
{
	public float defaultPSize = 1;
	
	public class CustomParticle
	{
		public ParticleSystem.Particle particle = new ParticleSystem.Particle();
		public bool disappearing = false;
	}
	
	private List<CustomParticle> particles = new List<CustomParticle>();

	void Start ()
	{
	
	}

	void Update ()
	{				
		ParticleSystem.Particle[] newParticles = GetParticles();
		
		particleSystem.SetParticles(newParticles, newParticles.Length);
	}
	
	public void AddParticle(Vector3 position, Color colour)
	{
		CustomParticle p = new CustomParticle();
		
		p.particle = new ParticleSystem.Particle();
		p.particle.startLifetime = 1;
		p.particle.lifetime = 1;
		p.particle.size = defaultPSize;
		p.particle.color = colour;
		p.particle.position = position;
		
		particles.Add(p);
	}

	/// <summary>
	/// ParticleSystem.Particle is a struct, so the array holds copies, and changes made to it never
	/// reach the stored list.
	/// </summary>
	private ParticleSystem.Particle[] GetParticles()
	{
		ParticleSystem.Particle[] psParticles = new ParticleSystem.Particle[particles.Count];
		
		for (int i = 0; i < particles.Count; i++)
		{
			psParticles[i] = particles[i].particle;
		}
		
		return psParticles;
	}

}
