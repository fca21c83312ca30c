/*
 * Resizes the assigned RenderTexture to the current screen size once, when the component wakes.
 */
using UnityEngine;
/// <summary>
/// render to textureの自動テクスチャサイズセッター
/// サイズが微妙にズレる問題解決しました
/// </summary>
public class FrameBufferTextureController : MonoBehaviour {

    public RenderTexture Rtex;

    private void Awake() {
        if (Rtex!= null) {
            // Dimensions can only be changed on a released texture, so Release comes first and
            // Create allocates it again.
            Rtex.Release();
            Rtex.width = Screen.width;
            Rtex.height = Screen.height;
            Rtex.Create();
            print(Rtex.width);
        }
    }
}
