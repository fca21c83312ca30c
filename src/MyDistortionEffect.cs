/*
 * Renders a second camera into a square texture and uses it in a post effect. The texture and the
 * strength go to the effect material, and the screen is blitted through that material.
 */
using UnityEngine;
[ExecuteInEditMode]
public class MyDistortionEffect : ImageEffectBase
{
    public Camera RenderEffectCamera;

    public RenderTexture RTex;

    public float strength = 0.5f;
    
    private void Awake()
    {
        // With the option off, the camera and this effect are both disabled before any texture is
        // created.
        if (GameMaster.effectOption.BossDistortion == false)
        {
           RenderEffectCamera.gameObject.SetActive(false);
           gameObject.SetActive(false);
           return;
        }
        // Both sides use the screen height, e.g. 1080 by 1080 on a 1920 by 1080 screen, with no
        // depth buffer.
        RTex = new RenderTexture(Screen.height, Screen.height, 0);
        RenderEffectCamera.targetTexture = RTex;
    }
    
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {   
        material.SetFloat("_DistortionStrength", strength);
        material.SetTexture("_DistortionTex", RTex);

        Graphics.Blit(source, destination, material);
    }
}
