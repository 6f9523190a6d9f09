/*
 * Gathers stateless helpers for a Unity app: start-up settings, float interpolation and ratios,
 * random and XZ-plane vectors, segment crossing and ray–triangle hit tests, sign-keeping magnitude
 * changes, sphere and decibel conversions, color temperature to RGB, text width, texture readback
 * to the CPU and a digit check. The methods mostly stand alone. isCrossingInXZ builds on Cross2D,
 * raycastHit uses EPSILON, getPerpendicularFootPoint uses BIG_VALUE, and RenderTexture2Colors uses
 * enumScale as its sampling step. The texture methods swap RenderTexture.active for the copy and
 * then put the previous one back.
 */
using System;
using System.Linq;
using UnityEngine;

namespace nUtil
{
    public static class util
    {
        /// <summary>
        /// Each member's value is the stride RenderTexture2Colors uses when skipping pixels.
        /// </summary>
        public enum enumScale
        {
            ORIGINAL = 1,
            HALF = 2,
            QUATER = 4
        }

        /// <summary>
        /// Threshold below which raycastHit treats its determinant as zero, meaning the ray runs
        /// parallel to the triangle's plane.
        /// </summary>
        public const float EPSILON = 1e-6f;
        /// <summary>
        /// Length used to scale the unit direction in getPerpendicularFootPoint; projection ignores
        /// the length, so any nonzero scale gives the same foot.
        /// </summary>
        public const float BIG_VALUE = 65535f;

        public static void initializeApp()
        {
            // Caps rendering at 60 frames per second and keeps the device screen from dimming or
            // sleeping while the app runs.
            Application.targetFrameRate = 60;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        public static bool isBetween(float value, float min, float max)
        {
            // Inclusive at both ends, so isBetween(5, 5, 10) is true.
            return value >= min && value <= max;
        }

        public static float floatLerp(float a, float b, float t)
        {
            // t is clamped to [0,1]: floatLerp(2, 6, 1.5) returns 6, while floatLerpUnclamped(2,
            // 6, 1.5) returns 8.
            if(t <= 0f)
            {
                return a;
            }
            else if(t >= 1f)
            {
                return b;
            }
            return a + (b - a) * t;
        }

        public static float floatLerpUnclamped(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        public static float ratioInMinMax(float value, float min, float max)
        {
            // Measures from whichever bound is smaller, so bound order doesn't matter:
            // ratioInMinMax(2, 10, 0) takes the else branch and gives (2-0)/(10-0) = 0.2, the same
            // as ratioInMinMax(2, 0, 10). Values outside the range give results below 0 or above
            // 1.
            if(max > min)
            {
                return (value - min) / (max - min);
            }
            else
            {
                return (value - max) / (min - max);
            }
        }

        public static float getLinearInterpolate(float value, float max)
        {
            // Guards the division. Otherwise value/max is clamped to [0,1], so 3 and 4 give 0.75,
            // and a positive value with a negative max gives 0.
            if(max == 0f)
            {
                return 0f;
            }
            return Mathf.Clamp(value / max, 0f, 1f);
        }

        public static Vector3 getRandomVector()
        {
            // Components are drawn uniformly in a cube and then scaled to unit length; a draw very
            // close to the origin would normalize to Vector3.zero.
            return new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
        }

        public static Vector3 getRandomVectorXZ()
        {
            return new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f)).normalized;
        }

        public static Vector3 getXZVector(Vector3 vector, float constY = 0f)
        {
            return new Vector3(vector.x, constY, vector.z);
        }

        public static float getPuseudoGaussianDistribution()
        {
            // Averaging five uniform draws keeps the result in [0,1] with mean 0.5 but gathers
            // values toward the centre, a bell-like shape with variance 1/60.
            return (UnityEngine.Random.Range(0f, 1f) + UnityEngine.Random.Range(0f, 1f) + UnityEngine.Random.Range(0f, 1f) + UnityEngine.Random.Range(0f, 1f) + UnityEngine.Random.Range(0f, 1f)) / 5f;
        }

        public static float distance(Vector3 a, Vector3 b)
        {
            // Returns the squared length of a - b with no square root taken, so points 3 apart
            // give 9.
            return (a - b).sqrMagnitude;
        }

        public static float distanceInXZ(Vector3 a, Vector3 b)
        {
            // Drops y from both points, so the result is the horizontal distance on the XZ plane.
            return Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));
        }

        public static Vector3 getPerpendicularFootPoint(Vector3 from, Vector3 vector, Vector3 target)
        {
            // Projects the offset target - from onto the line's direction and adds it back to
            // from. The result is the point nearest target on the infinite line through from along
            // vector; targets behind from land on the backward extension.
            return from + Vector3.Project(target - from, from + vector.normalized * BIG_VALUE - from);
        }

        public static bool isCrossingInXZ(Vector3 lineStart1, Vector3 lineEnd1, Vector3 lineStart2, Vector3 lineEnd2)
        {
            Vector2 a1 = new Vector2(lineStart1.x, lineStart1.z);
            Vector2 b1 = new Vector2(lineEnd1.x, lineEnd1.z);
            Vector2 a2 = new Vector2(lineStart2.x, lineStart2.z);
            Vector2 b2 = new Vector2(lineEnd2.x, lineEnd2.z);

            // Each product checks whether the other segment's two endpoints lie on opposite sides
            // of this segment's line. Both products must be strictly negative, so segments that
            // only touch at an endpoint or overlap collinearly return false.
            Vector2 va = b1 - a1;
            Vector2 vb = b2 - a2;
            return Cross2D(va, a2 - a1) * Cross2D(va, b2 - a1) < 0 && Cross2D(vb, a1 - a2) * Cross2D(vb, b1 - a2) < 0;
        }

        public static float Cross2D(Vector2 v1, Vector2 v2)
        {
            // This is the z component of the 3D cross product: it is positive when v2 turns
            // counterclockwise from v1 and zero when they are parallel.
            return v1.x * v2.y - v1.y * v2.x;
        }

        /// <summary>
        /// Möller–Trumbore test: u and v are the barycentric weights of the hit along edges e1 and
        /// e2, and the last check rejects hits behind rayOrigin. The sign of det is not tested, so
        /// a triangle is hit from either face.
        /// </summary>
        public static bool raycastHit(Vector3 rayOrigin, Vector3 rayDirection, Vector3 v0, Vector3 v1, Vector3 v2, out Vector3 hitPoint)
        {
            rayDirection = rayDirection.normalized;
            //0除算回避
            Vector3 e1 = v1 - v0;
            Vector3 e2 = v2 - v0;

            Vector3 p = Vector3.Cross(rayDirection, e2);
            float det = Vector3.Dot(e1, p);
            //-EPSILON～EPSILONの間になっていたら、板ポリに対して、平行にレイが入射したことになるので、ヒットしていない判定。
            if (-EPSILON < det && det < EPSILON)
            {
                hitPoint = Vector3.zero;
                return false;
            }

            //skew正規化
            float inv_det = 1f / det;

            Vector3 t = rayOrigin - v0;

            //交点が三角形の内部にあるか判定
            float u = Vector3.Dot(p, t) * inv_det;
            // The hit lies outside the triangle if either weight is negative or if the two weights
            // together exceed 1.
            if (u < 0 || u > 1f)
            {
                hitPoint = Vector3.zero;
                return false;
            }
            Vector3 q = Vector3.Cross(t, e1);
            float v = Vector3.Dot(rayDirection, q) * inv_det;
            if (v < 0 || u + v > 1f)
            {
                hitPoint = Vector3.zero;
                return false;
            }

            // This value is the distance along the normalized ray to the triangle's plane; a
            // negative value means the triangle is behind the origin.
            if (Vector3.Dot(e2, q) * inv_det < 0)
            {
                hitPoint = Vector3.zero;
                return false;
            }

            // Rebuilds the point from the barycentric weights; for example, u=0.25 and v=0.5 give
            // v0 + 0.25*e1 + 0.5*e2.
            hitPoint = v0 + u * e1 + v * e2;
            return true;
        }

        public static float Abs_Additive(float from, float to)
        {
            // Changes the magnitude while keeping from's sign: Abs_Additive(-3, 2) gives -5 and
            // Abs_Subtract(-3, 2) gives -1. When from is 0 the sign factor is -1, so
            // Abs_Additive(0, 2) gives -2.
            return (Mathf.Abs(from) + to) * (from > 0 ? 1 : -1);
        }

        public static float Abs_Subtract(float from, float to)
        {
            return (Mathf.Abs(from) - to) * (from > 0 ? 1 : -1);
        }

        public static float Abs_Subtract_ZeroClamp(float from, float to)
        {
            // Like Abs_Subtract, but the magnitude stops at 0 instead of crossing it:
            // Abs_Subtract_ZeroClamp(3, 5) gives 0 where Abs_Subtract gives -2.
            return Mathf.Max(0, Mathf.Abs(from) - to) * (from > 0 ? 1 : -1);
        }

        public static Vector3 lonlat2xyz(float lon, float lat)
        {
            // Angles are in radians, with lat measured from the +Y axis: lat 0 gives (0,1,0), and
            // lat π/2 with lon 0 gives (0,0,1).
            return new Vector3(Mathf.Sin(lat) * Mathf.Sin(lon), Mathf.Cos(lat), Mathf.Sin(lat) * Mathf.Cos(lon));
        }

        public static void xyz2lonlat(Vector3 xyz, out float lon, out float lat)
        {
            // Results are in degrees, and lat here is elevation above the XZ plane, so (0,0,1)
            // gives lat 0 and lon 0. A y outside ±1 makes Asin return NaN, so the input should be
            // a unit vector.
            lat = Mathf.Asin(xyz.y) * Mathf.Rad2Deg;
            lon = Mathf.Atan2(xyz.x, xyz.z) * Mathf.Rad2Deg;
        }

        public static float gain2dB(float gain)
        {
            // Converts an amplitude ratio to decibels: gain 2 gives about 6.02 dB, and gain 0
            // gives negative infinity.
            return 20f * Mathf.Log10(gain);
        }

        public static float power2dB(float gain)
        {
            // Power ratios use a factor of 10, so a power ratio of 2 gives about 3.01 dB.
            return 10f * Mathf.Log10(gain);
        }

        public static float dB2gain(float dB)
        {
            // Inverse of gain2dB: -6 dB gives about 0.50.
            return Mathf.Pow(10f, dB / 20f);
        }
        public static Color Kelvin2RGB(int kelvin)
        {
            kelvin = Mathf.Clamp(kelvin, 1000, 40000);
            // Integer division truncates to hundreds of kelvin, so 6550 and 6599 give the same
            // color.
            kelvin /= 100;
            var R = 0f;
            var G = 0f;
            var B = 0f;
            // Worked case, 6500 K: kelvin becomes 65, so R is 255, G = 99.47*ln(65) - 161.12 ≈
            // 254.1, and B uses ln(55) to give ≈ 250.0. The resulting color is about (1, 0.996,
            // 0.98).
            if (kelvin <= 66) R = 255;
            else
            {
                R = kelvin - 60;
                R = 329.698727446f * Mathf.Pow(R, -0.1332047592f);
            }
            if (kelvin <= 66)
            {
                G = kelvin;
                G = 99.4708025861f * Mathf.Log(G) - 161.1195681661f;
            }
            else
            {
                G = kelvin - 60;
                G = 288.1221695283f * Mathf.Pow(G, -0.0755148492f);
            }
            if (kelvin >= 66) B = 255;
            else if (kelvin <= 19) B = 0;
            else
            {
                B = kelvin - 10;
                B = 138.5177312231f * Mathf.Log(B) - 305.0447927307f;
            }
            // Channels are computed on a 0–255 scale and clamped after scaling, because the fitted
            // curves can fall outside that range.
            return new Color(Mathf.Clamp(R / 255, 0, 1), Mathf.Clamp(G / 255, 0, 1), Mathf.Clamp(B / 255, 0, 1));
            
        }

        public static float getTextWidthInOne(TextMesh textmesh, string text)
        {
            float width = 0;
            foreach (var c in text)
            {
                CharacterInfo characterInfo;
                // Characters the font can't report add nothing to the width; advance is measured
                // at the mesh's font size and style.
                if (textmesh.font.GetCharacterInfo(c, out characterInfo, textmesh.fontSize, textmesh.fontStyle))
                {
                    width += characterInfo.advance;
                }
            }
            return width * textmesh.characterSize * 0.1f;
        }

        public static void RenderTexture2Texture2D(RenderTexture _renderTexture, ref Texture2D _tex2d)
        {
            // ReadPixels copies from whichever render texture is active, so the source is made
            // active for the copy and the previous one is restored afterward. Apply uploads the
            // read pixels to the texture's GPU copy.
            RenderTexture currentRT = RenderTexture.active;
            RenderTexture.active = _renderTexture;
            _tex2d.ReadPixels(new Rect(0, 0, _renderTexture.width, _renderTexture.height), 0, 0);
            _tex2d.Apply();
            RenderTexture.active = currentRT;
        }

        public static void Texture2Texture2D(Texture _texture, ref Texture2D _tex2d)
        {
            RenderTexture backupTexture = RenderTexture.active;
            // A temporary render texture the size of the source, with a 32-bit depth buffer, lets
            // any Texture be read through ReadPixels; it is released and destroyed once the copy
            // is done.
            RenderTexture renderTexture = new RenderTexture(_texture.width, _texture.height, 32);

            Graphics.Blit(_texture, renderTexture);

            RenderTexture.active = renderTexture;

            _tex2d.ReadPixels(new Rect(0, 0, _texture.width, _texture.height), 0, 0);
            _tex2d.Apply();

            RenderTexture.active = backupTexture;
            renderTexture.Release();
            UnityEngine.Object.Destroy(renderTexture);
        }

        public static Color[] RenderTexture2Colors(RenderTexture _renderTexture, ref Texture2D _tex2d, enumScale _scale)
        {
            var _divide = (int)_scale;

            RenderTexture currentRT = RenderTexture.active;
            RenderTexture.active = _renderTexture;
            _tex2d.ReadPixels(new Rect(0, 0, _renderTexture.width, _renderTexture.height), 0, 0);
            _tex2d.Apply();
            var colors1 = _tex2d.GetPixels();
            RenderTexture.active = currentRT;
            // Takes every _divide-th entry of the flat pixel array rather than averaging blocks,
            // so a 4×4 texture with HALF yields 8 colors from indices 0, 2, …, 14.
            Color[] colors = new Color[colors1.Length / _divide];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = colors1[i * _divide];
            }
            return colors;
        }

        public static bool isNumeric(string str)
        {
            // Null and empty strings are rejected before the scan.
            if (str == null || str.Length == 0)
            {
                return false;
            }

            for (int i=0;i< str.Length;i++)
            {
                string judge = str.Substring(i, 1);

                // Only the ten digits and '.' pass, with no limit on dots and no sign allowed:
                // "1.2.3" and "." return true, while "-1" and "1e5" return false.
                if ((judge != "0")
                    && (judge != "1")
                    && (judge != "2")
                    && (judge != "3")
                    && (judge != "4")
                    && (judge != "5")
                    && (judge != "6")
                    && (judge != "7")
                    && (judge != "8")
                    && (judge != "9")
                    && (judge != "."))
                {
                    return false;    // 数値じゃなかった 
                }
            }
            return true;    // 数値だった 
        }
    }
}
