/*
 * Color helpers built around byte RGB values: RGBColor converts to and from Windows.UI.Color,
 * LABColor turns RGB into a scaled CIE L*a*b* form, and the distance between two colors is the
 * Euclidean distance in that space. ColorUtilities uses that distance to choose black or white as
 * a foreground for a background, whichever lies farther away.
 */
using System;
using Windows.UI;

namespace CyvaLor.Core
{
    public class RGBColor
    {
        public byte red;
        public byte green;
        public byte blue;

        /// <summary>
        /// Alpha is always fully opaque, since RGBColor has no alpha channel.
        /// </summary>
        public static explicit operator Color(RGBColor rgbcolor) { //cast into windows.ui color
            return new Color {
                R = rgbcolor.red,
                G = rgbcolor.green,
                B = rgbcolor.blue,
                A = 255
            };
        }

        public RGBColor(byte ired, byte igreen, byte iblue) {
            red = ired;
            green = igreen;
            blue = iblue;
        }

        /// <summary>
        /// The Color's alpha is dropped.
        /// </summary>
        public RGBColor(Color color) {
            red = color.R;
            green = color.G;
            blue = color.B;
        }

        /// <summary>
        /// Compares the three channels only; icolor must not be null.
        /// </summary>
        public bool compare(RGBColor icolor) {
            if (icolor.red == red && icolor.green == green && icolor.blue == blue) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts both colors to Lab on every call; black to white comes out at about 1.0 because
        /// L spans 0 to 1 after the final scaling.
        /// </summary>
        public float distance(RGBColor color) {
            LABColor labcolor1 = LABColor.fromRGBColor(this);
            LABColor labcolor2 = LABColor.fromRGBColor(color);
            return (float)Math.Sqrt(Math.Pow(labcolor1.L - labcolor2.L, 2) + Math.Pow(labcolor1.b - labcolor2.b, 2) + Math.Pow(labcolor1.a - labcolor2.a, 2));
        }
    }

    public class LABColor {
        public float L;
        public float a;
        public float b;

        /// <summary>
        /// Clamps to the range 0 to 1; byte divided by 255 already lies in it.
        /// </summary>
        internal static float constrain(float value) {
            if (value < 0) {
                return 0;
            } else if (value > 1) {
                return 1;
            }

            return value;
        }
        
        /// <summary>
        /// The Lab f(t) function: cube root above (6/29)^3 ≈ 0.008856, otherwise the linear segment
        /// 7.787t + 4/29, so f(0) = 0.137931 and black gets L = 116 × 0.137931 − 16 ≈ 0.
        /// </summary>
        internal static float restrain(float value) {
            if (value > 0.00885645f) {
                return (float)Math.Pow(value, 1.0f / 3.0f);
            } else {
                return 7.787f * value + 0.137931f;
            }
        }

        public LABColor(float iL, float ia, float ib) {
            L = iL;
            a = ia;
            b = ib;
        }

        public static LABColor fromRGBColor(RGBColor rgbcolor) {
            float redf = constrain(rgbcolor.red / 255.0f);
            float greenf = constrain(rgbcolor.green / 255.0f);
            float bluef = constrain(rgbcolor.blue / 255.0f);

            float linearThreshold = 0.04045f; //a little bit better than Wikipedia.
            // sRGB companding: values at or below the threshold are divided by 12.92, larger ones
            // follow the 2.4-power curve, giving linear light from 0 to 1.
            redf = redf <= linearThreshold ? redf / 12.92f : (float)Math.Pow((redf + 0.055) / 1.055, 2.4);
            greenf = greenf <= linearThreshold ? greenf / 12.92f : (float)Math.Pow((greenf + 0.055) / 1.055, 2.4);
            bluef = bluef <= linearThreshold ? bluef / 12.92f : (float)Math.Pow((bluef + 0.055) / 1.055, 2.4);

            // Each row's coefficients sum to the D50 reference white divided out below, so pure
            // white gives x = 0.96422, y ≈ 1, z = 0.82521.
            float x = 0.436075f * redf + 0.385065f * greenf + 0.14308f * bluef;
            float y = 0.222504f * redf + 0.716879f * greenf + 0.0606169f * bluef;
            float z = 0.0139322f * redf + 0.0971045f * greenf + 0.714173f * bluef;

            // Keeps the cube root in restrain away from negative inputs, where Math.Pow would
            // return NaN.
            x = x < 0 ? 0.0f : x;
            y = y < 0 ? 0.0f : y;
            z = z < 0 ? 0.0f : z;

            // Normalizing by the reference white maps white to (1, 1, 1); y needs no division
            // because its row already sums to about 1.
            x /= 0.96422f;
            z /= 0.825210f;
            LABColor finalColor = new LABColor(0, 0, 0);
            finalColor.L = 116.0f * restrain(y) - 16.0f;
            finalColor.a = 500.0f * (restrain(x) - restrain(y));
            finalColor.b = 200.0f * (restrain(y) - restrain(z));
            // Scales all three by 1/100, so L runs 0 to 1 and distances are a hundredth of the
            // usual unscaled values.
            finalColor.L *= 0.01f;
            finalColor.a *= 0.01f;
            finalColor.b *= 0.01f;
            return finalColor;
        }
    }

    public class ColorUtilities {

        /// <summary>
        /// Example: a pure black background is about 1.0 from white and 0 from black, so white is
        /// returned.
        /// </summary>
        public static RGBColor determineBestForegroundColor(RGBColor background) {
            RGBColor white = new RGBColor(255, 255, 255);
            RGBColor black = new RGBColor(0, 0, 0);

            float distanceWhite = background.distance(white);
            float distanceBlack = background.distance(black);

            if (distanceWhite > distanceBlack) {
                return white;
            } else { //we don't care if they are the same distance.
                return black;
            }
        }
    }
}
