/*
 * Holds static easing and interpolation helpers. Most take from, to and a step from 0 to 1,
 * reshape the step with a curve and then lerp. The Vector2, Vector3 and Color overloads apply the
 * same curve to each component. Other helpers find the nearest point on a line, lerp angles across
 * the 0/360 seam, damp or smooth-step quaternions, and draw a random int not in a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class C_Math
{
    //_________________________________________________________________________________
    //  Math related functions
    //_________________________________________________________________________________

    // Hermite equation
    public static float Hermite(float from, float to, float step)
    {
        // The curve is 3s²−2s³, which is slow at both ends and passes 0.5 at 0.5. For example, s =
        // 0.25 gives 0.15625. Mathf.Lerp clamps the result to the from–to range.
        return Mathf.Lerp(from, to, step * step * (3.0f - 2.0f * step));
    }
    public static Vector2 Hermite(Vector2 from, Vector2 to, float step)
    {
        return new Vector2(Hermite(from.x, to.x, step), Hermite(from.y, to.y, step));
    }
    public static Vector3 Hermite(Vector3 from, Vector3 to, float step)
    {
        return new Vector3(Hermite(from.x, to.x, step), Hermite(from.y, to.y, step), Hermite(from.z, to.z, step));
    }
    public static Color Hermite(Color from, Color to, float step)
    {
        // Uses the same curve per channel, written inline.
        float r = Mathf.Lerp(from.r, to.r, step * step * (3.0f - 2.0f * step));
        float g = Mathf.Lerp(from.g, to.g, step * step * (3.0f - 2.0f * step));
        float b = Mathf.Lerp(from.b, to.b, step * step * (3.0f - 2.0f * step));
        float a = Mathf.Lerp(from.a, to.a, step * step * (3.0f - 2.0f * step));
        return new Color(r, g, b, a);
    }

    // Sinerp
    public static float Sinerp(float from, float to, float step)
    {
        // sin(s·π/2) starts fast and eases into the end; s = 0.5 gives about 0.707.
        return Mathf.Lerp(from, to, Mathf.Sin(step * Mathf.PI * 0.5f));
    }
    public static Vector2 Sinerp(Vector2 from, Vector2 to, float step)
    {
        float x = Mathf.Lerp(from.x, to.x, Mathf.Sin(step * Mathf.PI * 0.5f));
        float y = Mathf.Lerp(from.y, to.y, Mathf.Sin(step * Mathf.PI * 0.5f));
        return new Vector2(x, y);
    }
    public static Vector3 Sinerp(Vector3 from, Vector3 to, float step)
    {
        float x = Mathf.Lerp(from.x, to.x, Mathf.Sin(step * Mathf.PI * 0.5f));
        float y = Mathf.Lerp(from.y, to.y, Mathf.Sin(step * Mathf.PI * 0.5f));
        float z = Mathf.Lerp(from.z, to.z, Mathf.Sin(step * Mathf.PI * 0.5f));
        return new Vector3(x, y, z);
    }
    public static Color Sinerp(Color from, Color to, float step)
    {
        float r = Mathf.Lerp(from.r, to.r, Mathf.Sin(step * Mathf.PI * 0.5f));
        float g = Mathf.Lerp(from.g, to.g, Mathf.Sin(step * Mathf.PI * 0.5f));
        float b = Mathf.Lerp(from.b, to.b, Mathf.Sin(step * Mathf.PI * 0.5f));
        float a = Mathf.Lerp(from.a, to.a, Mathf.Sin(step * Mathf.PI * 0.5f));
        return new Color(r, g, b, a);
    }

    // Coserp
    public static float Coserp(float from, float to, float step)
    {
        // 1−cos(s·π/2) starts slow and speeds up toward the end; s = 0.5 gives about 0.293.
        return Mathf.Lerp(from, to, 1.0f - Mathf.Cos(step * Mathf.PI * 0.5f));
    }
    public static Vector2 Coserp(Vector2 from, Vector2 to, float step)
    {
        return new Vector2(Coserp(from.x, to.x, step), Coserp(from.y, to.y, step));
    }
    public static Vector3 Coserp(Vector3 from, Vector3 to, float step)
    {
        return new Vector3(Coserp(from.x, to.x, step), Coserp(from.y, to.y, step), Coserp(from.z, to.z, step));
    }
    public static Color Coserp(Color from, Color to, float step)
    {
        float r = Mathf.Lerp(from.r, to.r, 1.0f - Mathf.Cos(step * Mathf.PI * 0.5f));
        float g = Mathf.Lerp(from.g, to.g, 1.0f - Mathf.Cos(step * Mathf.PI * 0.5f));
        float b = Mathf.Lerp(from.b, to.b, 1.0f - Mathf.Cos(step * Mathf.PI * 0.5f));
        float a = Mathf.Lerp(from.a, to.a, 1.0f - Mathf.Cos(step * Mathf.PI * 0.5f));
        return new Color(r, g, b, a);
    }

    // Quadratic Lerp
    // The second half of the transition has greater visual impact, as values exceed 0.5
    public static float Quadratic(float start, float end, float value)
    {
        // The square root moves quickly at first: value 0.25 already gives 0.5 of the way.
        return Mathf.Lerp(start, end, Mathf.Sqrt(value));
    }
    public static Vector2 Quadratic(Vector2 start, Vector2 end, float value)
    {
        return new Vector2(Mathf.Lerp(start.x, end.x, Mathf.Sqrt(value)), Mathf.Lerp(start.y, end.y, Mathf.Sqrt(value)));
    }
    public static Vector3 Quadratic(Vector3 start, Vector3 end, float value)
    {
        return new Vector3(Mathf.Lerp(start.x, end.x, Mathf.Sqrt(value)), Mathf.Lerp(start.y, end.y, Mathf.Sqrt(value)),
        Mathf.Lerp(start.z, end.z, Mathf.Sqrt(value)));
    }

    // Cubic interpolation function
    // More custumizable sinerp
    public static float Berp(float from, float to, float step)
    {
        // The step is clamped first, but the remapped step can exceed 1, and the plain formula
        // below does not clamp it, so the result overshoots `to` before settling. At step 0.5:
        // sin(0.5π·0.5125) ≈ 0.721, times 0.5^2.2 ≈ 0.218, gives 0.157. Adding 0.5 gives 0.657,
        // and ×1.6 gives about 1.05. Step 0 gives 0 and step 1 gives exactly 1.
        step = Mathf.Clamp01(step);
        step = (Mathf.Sin(step * Mathf.PI * (0.2f + 2.5f * step * step * step)) * Mathf.Pow(1f - step, 2.2f) + step) * (1f + (1.2f * (1f - step)));
        return from + (to - from) * step;
    }
    public static Vector2 Berp(Vector2 from, Vector2 to, float step)
    {
        return new Vector2(Berp(from.x, to.x, step), Berp(from.y, to.y, step));
    }
    public static Vector3 Berp(Vector3 from, Vector3 end, float value)
    {
        return new Vector3(Berp(from.x, end.x, value), Berp(from.y, end.y, value), Berp(from.z, end.z, value));
    }
    public static Color Berp(Color from, Color to, float step)
    {
        return new Color(Berp(from.r, to.r, step), Berp(from.g, to.g, step), Berp(from.b, to.b, step), Berp(from.a, to.a, step));
    }

    // Semicircle interpolation function
    // Best used when interpolating coloring during transitions, might not work for positioning
    public static float SemiCircle(float from, float to, float t)
    {
        // The weight sqrt(0.25−(t−0.5)²) is 0 at t = 0 and t = 1 and peaks at 0.5 at t = 0.5. The
        // value goes halfway and comes back: from 0 to 10 gives 5 at t = 0.5 and 0 at t = 1.
        return Mathf.Lerp(from, to, Mathf.Sqrt(.25f - Mathf.Pow(t - .5f, 2f)));
    }

    // QuarterCircle
    public static float QuarterCircle(float from, float to, float t, bool positive)
    {
        if (positive)
        {
            // The weight sqrt(1−(t−1)²) traces a quarter circle that rises fast: t = 0.5 gives
            // about 0.866. The negative branch negates the whole lerped value, not the weight.
            return Mathf.Lerp(from, to, Mathf.Sqrt(1 - Mathf.Pow(t - 1, 2)));
        }
        else
        {
            return -Mathf.Lerp(from, to, Mathf.Sqrt(1 - Mathf.Pow(t - 1, 2)));
        }
    }

    // SmoothStep
    // Adds elegance to the start & end of the movement
    public static float SmoothStep(float x, float min, float max)
    {
        // Returns a 0–1 weight, not a value between min and max, so min must be less than max. For
        // example, x = 5 with min 0 and max 10 gives v1 = 0.5 and returns 0.5.
        x = Mathf.Clamp(x, min, max);
        float v1 = (x - min) / (max - min);
        return -2 * v1 * v1 * v1 + 3 * v1 * v1;
    }
    public static Vector2 SmoothStep(Vector2 vec, float min, float max)
    {
        return new Vector2(SmoothStep(vec.x, min, max), SmoothStep(vec.y, min, max));
    }
    public static Vector3 SmoothStep(Vector3 vec, float min, float max)
    {
        return new Vector3(SmoothStep(vec.x, min, max), SmoothStep(vec.y, min, max), SmoothStep(vec.z, min, max));
    }

    // Lerp
    public static float Lerp(float from, float to, float step)
    {
        // Unlike Mathf.Lerp this does not clamp, so steps outside 0–1 extrapolate: from 0 to 10 at
        // step 1.5 gives 15.
        return ((1.0f - step) * from) + step * to;
    }

    // NearestPoint
    public static Vector3 NearestPoint(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
    {
        // Projects onto the infinite line through both points, so the result can lie beyond either
        // end.
        Vector3 lineDirection = Vector3.Normalize(lineEnd - lineStart);
        float o = Vector3.Dot(point - lineStart, lineDirection);
        return lineStart + o * lineDirection;
    }
    public static Vector3 NearestPointStrict(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
    {
        Vector3 Direction = lineEnd - lineStart;
        Vector3 lineDirection = Vector3.Normalize(Direction);
        float clampDistance = Vector3.Dot(point - lineStart, lineDirection);
        // Clamping the projected distance to 0 through the segment length keeps the result on the
        // segment itself.
        return lineStart + Mathf.Clamp(clampDistance, 0.0f, Vector3.Magnitude(Direction)) * lineDirection;
    }

    // Bounce function, fitted to a Lerp style function
    public static float Bounce(float x, float bounces)
    {
        // The weight is |sin(b·(x+1)²)·(1−x)|. Its amplitude shrinks linearly to 0 at x = 1, so
        // the Color overload ends back at `from`, not `to`.
        return Mathf.Abs(Mathf.Sin(bounces * (x + 1) * (x + 1)) * (1 - x));
    }
    public static Vector2 Bounce(Vector2 vec, float bounces)
    {
        return new Vector2(Bounce(vec.x, bounces), Bounce(vec.y, bounces));
    }
    public static Vector3 Bounce(Vector3 vec, float bounces)
    {
        return new Vector3(Bounce(vec.x, bounces), Bounce(vec.y, bounces), Bounce(vec.z, bounces));
    }
    public static Color Bounce(Color from, Color to, float step, float bounces)
    {
        float r = Mathf.Lerp(from.r, to.r, Bounce(step, bounces));
        float g = Mathf.Lerp(from.g, to.g, Bounce(step, bounces));
        float b = Mathf.Lerp(from.b, to.b, Bounce(step, bounces));
        float a = Mathf.Lerp(from.a, to.a, Bounce(step, bounces));
        return new Color(r, g, b, a);
    }

    // Approx functions
    public static bool Approx(float val, float about, float range)
    {
        // The comparison is strict, so a difference exactly equal to range is not approximate.
        return (Mathf.Abs(val - about) < range);
    }
    public static bool Approx(Vector3 val, Vector3 about, float range)
    {
        // Comparing squared lengths gives the same answer as comparing distances without taking a
        // square root.
        return ((val - about).sqrMagnitude < range * range);
    }

    // Clerp - circular lerp
    public static float Clerp(float from, float to, float step)
    {

        float min = 0.0f;
        float max = 360.0f;

        // Half a turn, 180 degrees; larger differences are taken the other way round the circle.
        float absStep = Mathf.Abs((max - min) / 2.0f);

        float retVal = 0.0f;

        float val = 0.0f;

        if ((to - from) < -absStep)
        {
            // Going up across 360: from 350 to 10, the difference is −340, so val = 20·step; step
            // 0.5 gives 360. The result is not wrapped back into 0–360.
            val = (max - from + to) * step;
            retVal = from + val;
        }
        else if ((to - from) > absStep)
        {
            // Going down across 0: from 10 to 350 gives val = −20·step; step 1 gives −10, which is
            // the same angle as 350.
            val = -(max - to + from) * step;
            retVal = from + val;
        }
        else
        {
            retVal = from + (to - from) * step;
        }

        return retVal;
    }

    //_________________________________________________________________________________
    // Inertial functions
    //_________________________________________________________________________________

    // Returns a value for the next frame, based on a value for the current frame.
    // Works great for floats, 
    private float InertialDamp(float previousValue, float targetValue, float smoothTime)
    {
        float a = previousValue - targetValue;
        // Takes one explicit Euler step of exponential decay. The gap to the target shrinks by the
        // factor 1 − deltaTime/smoothTime each frame, so a frame longer than smoothTime overshoots
        // the target.
        float b = a + Time.deltaTime * ((-1.0f / smoothTime) * a);
        return targetValue + b;
    }

    //_________________________________________________________________________________
    // Quaternion functions
    //_________________________________________________________________________________

    // Vector smoothdamp modified to work with quaternions
    public static Quaternion QuaternionSmoothDamp(Quaternion currentRotation, Quaternion endRotation,
        ref Quaternion derivative, float smoothTime)
    {
        float d = Quaternion.Dot(currentRotation, endRotation);
        // q and −q are the same rotation. Flipping the target into the current rotation's
        // hemisphere makes the componentwise damping take the shorter way round.
        float dir = d > 0.0f ? 1.0f : -1.0f;
        endRotation.x *= dir;
        endRotation.y *= dir;
        endRotation.z *= dir;
        endRotation.w *= dir;

        // Each component is damped on its own, then the vector is normalized back to unit length.
        Vector4 nextValue = new Vector4(
        Mathf.SmoothDamp(currentRotation.x, endRotation.x, ref derivative.x, smoothTime),
        Mathf.SmoothDamp(currentRotation.y, endRotation.y, ref derivative.y, smoothTime),
        Mathf.SmoothDamp(currentRotation.z, endRotation.z, ref derivative.z, smoothTime),
        Mathf.SmoothDamp(currentRotation.w, endRotation.w, ref derivative.w, smoothTime)).normalized;

        // Calculate the derivative (Not necessary for stop, but will not break if not calculated)
        float oneOverDeltaTime = 1.0f / Time.deltaTime;
        // The velocities are overwritten with the change that actually happened after
        // normalization, so the next call continues from that motion.
        derivative.x = (nextValue.x - currentRotation.x) * oneOverDeltaTime;
        derivative.y = (nextValue.y - currentRotation.y) * oneOverDeltaTime;
        derivative.z = (nextValue.z - currentRotation.z) * oneOverDeltaTime;
        derivative.w = (nextValue.w - currentRotation.w) * oneOverDeltaTime;

        return new Quaternion(nextValue.x, nextValue.y, nextValue.z, nextValue.w);
    }

    // Smooth step equation, modified to fit quaternions
    public static Quaternion QuaternionSmoothStep(Quaternion from, Quaternion to, float t)
    {
        // The endpoints are returned exactly; between them the 3t²−2t³ curve feeds a componentwise
        // blend.
        if (t <= 0.0f)
            return from;
        if (t >= 1.0f)
            return to;
        else
            return Blend(from, to, t * t * (3.0f - 2.0f * t));
    }
    // Componentwise linear blend between quaternions
    public static Quaternion Blend(Quaternion from, Quaternion to, float t)
    {
        // The result is not normalized, so between endpoints its length can fall below 1.
        return new Quaternion(from.x + t * (to.x - from.x), from.y + t * (to.y - from.y),
        from.z + t * (to.z - from.z), from.w + t * (to.w - from.w));
    }

    public static int f_GetRandomExcluding(List<int> _used, int _min, int _max)
    {
        int randomnum = 0;

        // Draws only while fewer numbers are used than the range holds (max exclusive); otherwise
        // it returns 0 without drawing. For example, used {0, 2} with range 0 to 3 gives 2 < 3,
        // and the loop repeats until it draws 1.
        if (_used.Count < _max - _min)
        {
            do
            {
                randomnum = UnityEngine.Random.Range(_min, _max);
            } while (_used.Contains(randomnum));
        }

        return randomnum;
    }

}
