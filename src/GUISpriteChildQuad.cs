/*
 * Option drawn by a MeshRenderer whose material's _TintColor holds half of each value, so callers
 * keep the 0 to 1 scale. An alpha of 1 is stored as 0.5 and read back doubled.
 */
using UnityEngine;

public class GUISpriteChildQuad : GUISpriteChild {
    private Material mat;
    private MeshRenderer MRer;

    public override Color SpriteColor {

        get {
            if (mat!= null) {
                return mat.GetColor("_TintColor") *2f;
            }
            return Color.clear;
        }

        set {
            if (mat != null) {
                value *= 0.5f;
                 mat.SetColor("_TintColor", value);
            }
        }
    }

    public override float SpriteAlpha {

        get {
            if (mat!= null) {
                return mat.GetColor("_TintColor").a * 2f;
            }
            return 0f;
        }

        set {
            if (mat != null) {
                Color temp = mat.GetColor("_TintColor");
                temp.a = value * 0.5f;
                mat.SetColor("_TintColor", temp);
            }
        }
    }

    /// <summary>
    /// Replaces the base Awake without calling it, so no SpriteRenderer is looked up.
    /// Renderer.material gives this object its own material instance, so tint changes do not spread
    /// to other objects sharing it.
    /// </summary>
    protected override void Awake() {
        MRer = GetComponent<MeshRenderer>();
        mat = MRer.material;
        SpriteAlpha = 0f;

        DefaultPosition = transform.localPosition;
    }


    public override void updateBrightness(float value) {
        Color temp = mat.GetColor("_TintColor");
        temp.r = value * 0.5f;
        temp.g = value * 0.5f;
        temp.b = value * 0.5f;
        mat.SetColor("_TintColor", temp);
    }
}
