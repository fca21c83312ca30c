using UnityEngine;
[ExecuteInEditMode]
public class MyColorBurnEffect : ImageEffectBase
{
    // 0 leaves the picture as it is, 1 burns it in fully; STGManager.ChangeBurnStrength tweens it.
    public float strength = 0f;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("_BurnStrength", strength);

        Graphics.Blit(source, destination, material);
    }
}
