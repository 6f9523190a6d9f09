using UnityEngine;

namespace HSVPicker
{
    public static class HSVUtil
    {
        public static HsvColor ConvertRgbToHsv(Color color)
        {
            // Colour channels run 0..1 and are scaled to 0..255 and truncated, so r = 0.5 becomes
            // 127. The overload below expects that 0..255 range.
            return ConvertRgbToHsv((int) (color.r * 255), (int) (color.g * 255), (int) (color.b * 255));
        }

        /// <summary>
        /// For inputs in 0..255, S comes out in 0..1 and V in 0..1 because max is divided by 255.
        /// </summary>
        public static HsvColor ConvertRgbToHsv(double r, double b, double g)
        {
            double max, min, h = 0; //Max and Min RGB values are used in the conversion
            min = System.Math.Min(System.Math.Min(r, g), b);
            max = System.Math.Max(System.Math.Max(r, g), b);
            var delta = max - min;
            double s;
            
            // A max of zero is black; the guard avoids dividing by zero.
            if (max.Equals(0))
                s = 0;
            else
                s = delta/max; //Saturation equals the delta divided by the max.
            // With no saturation delta is zero and hue is undefined, so greys get 360.
            if (s.Equals(0))
                h = 360;
            else
            {
                //The Hue is calculated by finding which color has the maximum value, then based off the other two colors, determine which section
                //of the spectrum its in.
                if (r.Equals(max)) //Hue is in between yellow and magenta
                    h = (g - b)/delta;
                else if (g.Equals(max)) //Hue is in between cyan and yellow 		
                    h = 2 + (b - r)/delta;
                else if (b.Equals(max)) //Hue is in between magenta and cyan 		
                    h = 4 + (r - g)/delta;

                // Scales the sector value to degrees, e.g. -0.5 gives -30, then +360 gives 330.
                // The test includes 0, so pure red ends at 360.
                h *= 60;
                if (h <= 0)
                    h += 360;
            }

            // Hue is returned as 360 minus the computed angle, so pure red (h = 360) reports H =
            // 0.
            return new HsvColor {H = 360 - h, S = s, V = max/255.0};
        }

        /// <summary>
        /// Expects h in degrees 0..360 and s, v in 0..1. The output channels are scaled like v.
        /// </summary>
        public static Color ConvertHsvToRgb(double h, double s, double v, float alpha)
        {
            double r = 0, g = 0, b = 0;
            if (s.Equals(0))
            {
                r = v;
                g = v;
                b = v;
            }
            else
            {
                // 360 is mapped to sector 0, the same as 0 degrees.
                if (h.Equals(360))
                    h = 0;
                else
                    h = h/60;
                // i is the 60-degree sector and f the fraction within it, e.g. h = 90 gives 1.5, i
                // = 1, f = 0.5.
                var i = (int) h;
                var f = h - i;
                var p = v*(1.0 - s);
                var q = v*(1.0 - s*f);
                var t = v*(1.0 - s*(1.0 - f));

                switch (i)
                {
                    case 0:
                        r = v;
                        g = t;
                        b = p;
                        break;

                    case 1:
                        r = q;
                        g = v;
                        b = p;
                        break;

                    case 2:
                        r = p;
                        g = v;
                        b = t;
                        break;

                    case 3:
                        r = p;
                        g = q;
                        b = v;
                        break;

                    case 4:
                        r = t;
                        g = p;
                        b = v;
                        break;

                    // Covers sector 5 (300..360 degrees).
                    default:
                        r = v;
                        g = p;
                        b = q;
                        break;
                }
            }

            return new Color((float) r, (float) g, (float) b, alpha);
        }
    }
}
