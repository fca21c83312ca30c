/*
 * Static helpers for angles and colors: an angle in degrees between two points, a unit vector from
 * a degree angle, and conversion between Color and ColorHSV, whose hue is a fraction of a full
 * turn in [0, 1).
 */
using UnityEngine;
// 自作メソッド
class Tools
{
    public static float GetAngle(Vector2 v1 , Vector2 v2)
    {
        float dx = v2.x - v1.x;
        float dy = v2.y - v1.y;
        float rad = Mathf.Atan2(dy, dx);
        // Measured from v1 to v2, in the range -180 to 180: from (0,0) to (0,1) gives 90.
        return rad * 180 / Mathf.PI;
    }

    public static Vector2 GetUnitVector(float Angle)
    {
        Vector2 v;
        v = new Vector2(Mathf.Cos(Angle * Mathf.PI / 180.0f), Mathf.Sin(Angle * Mathf.PI / 180.0f));
        return v;
    }



    public struct ColorHSV
    {
        public float h;
        public float s;
        public float v;
        public float a;
        public ColorHSV(float h, float s, float v)
        {
            this.h = h;
            this.s = s;
            this.v = v;
            // Opaque unless an alpha is given.
            a = 1.0f;
        }
        public ColorHSV(float h, float s, float v , float a)
        {
            this.h = h;
            this.s = s;
            this.v = v;
            this.a = a;
        }

    }
    public static Color HSVtoRGB(ColorHSV hsv)
    {
        float h = hsv.h;
        float s = hsv.s;
        float v = hsv.v;
        // Wraps any hue into [0, 1): 1.25 becomes 0.25, and -0.25 becomes 0.75.
        float tmp_h = h - Mathf.Floor(h);
        float tmp_h2 = tmp_h * 6;
        // Sector 0 to 5 of the color wheel, with f the position inside it. A hue of 0.5 at full s
        // and v gives sector 3 with f 0, and so (0, 1, 1).
        int i = (int)(tmp_h2);
        float f = tmp_h2 - i;    
        float p = v * (1.0f - s);
        float q = v * (1.0f - s * f);
        float t = v * (1.0f - s * (1.0f - f));

        Color ret_v = new Color(0,0,0, hsv.a);

        switch(i)
        {
            case 0:
                ret_v.r = v;
                ret_v.g = t;
                ret_v.b = p;
                break;
            case 1:
                ret_v.r = q;
                ret_v.g = v;
                ret_v.b = p;
                break;
            case 2:
                ret_v.r = p;
                ret_v.g = v;
                ret_v.b = t;
                break;
            case 3:
                ret_v.r = p;
                ret_v.g = q;
                ret_v.b = v;
                break;
            case 4:
                ret_v.r = t;
                ret_v.g = p;
                ret_v.b = v;
                break;
            default:
                ret_v.r = v;
                ret_v.g = p;
                ret_v.b = q;
                break;   
        }
        return ret_v;

    }

    public static ColorHSV RGBtoHSV(Color rgb)
    {
        float min      = Mathf.Min( Mathf.Min(rgb.r, rgb.g), rgb.b );
        float max      = Mathf.Max( Mathf.Max(rgb.r, rgb.g), rgb.b );
        ColorHSV ret_v = new ColorHSV(0, 0, max, rgb.a);
        float diff     = max - min;

        // Grays, black included, keep hue and saturation at 0, which also avoids dividing by a
        // zero max.
        if(diff != 0)
        {
            ret_v.s = diff / max;

            if(rgb.r == max)
            {
                ret_v.h = (rgb.g - rgb.b) / diff;
            }
            else if(rgb.g == max)
            {
                ret_v.h = 2.0f + (rgb.b - rgb.r) / diff;
            }
            else
            {
                ret_v.h = 4.0f + (rgb.r - rgb.g) / diff;
            }

            ret_v.h /= 6.0f;
            // Shifts negative hues up one turn: (1, 0, 0.5) gives -0.5 / 6 = -0.083, stored as
            // about 0.917.
            if(ret_v.h < 0)
            {
                ++ret_v.h;
            }

        }

        return ret_v;
    }





}
