// Stand-in for the War FX demo's WFX_Demo (third-party effects demo): only the members the game calls.
using UnityEngine;

public class WFX_Demo : MonoBehaviour
{
	public GameObject[] ParticleExamples;
	public int exampleIndex;

	// A new instance of the selected example effect.
	public GameObject spawnParticle()
	{
		GameObject particles = (GameObject)Instantiate(ParticleExamples[exampleIndex]);
		particles.SetActive(true);
		return particles;
	}
}
