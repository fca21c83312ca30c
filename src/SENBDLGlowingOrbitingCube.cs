/*
 * Makes the cube glow in the inverse of the main cube's glow colour, nudged toward white and
 * pulsing at a random speed and phase, and applies the result to both its emission and its light.
 */
using UnityEngine;

public class SENBDLGlowingOrbitingCube : MonoBehaviour {

    float pulseSpeed;
    float phase;
    
    Vector3 Vec3(float x) {
        return new Vector3(x, x, x);
    }
    
    // Use this for initialization
    void Start () {
	    transform.localScale = Vec3(1.5f);
        pulseSpeed = UnityEngine.Random.Range(4.0f, 8.0f);
        phase = UnityEngine.Random.Range(0.0f, 2 * Mathf.PI);
	}
	
	// Update is called once per frame
	void Update () {
        
        Color newColor = SENBDLGlobal.mainCube.glowColor;
        newColor.r = 1.0f - newColor.r;
        newColor.g = 1.0f - newColor.g;
        newColor.b = 1.0f - newColor.b;
        
        newColor = Color.Lerp(newColor, Color.white, 0.1f);
        
        // The sine is shifted into 0.02..1 and squared, so brightness ranges from 0.0004 to 1.
        newColor *= Mathf.Pow(Mathf.Sin(Time.time * pulseSpeed + phase) * 0.49f + 0.51f, 2);
            
        renderer.material.SetColor("_EmissionColor", newColor);
        light.color = newColor;
            
	}
}
