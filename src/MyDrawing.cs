using UnityEngine;
using System;

/// <summary>
/// Paints brush strokes into a Texture2D's pixels (the caller calls Apply). A stroke blends each
/// pixel toward the brush colour by how much of the pixel the brush covers, sampled NumSamples
/// times a pixel; painting a transparent colour erases.
/// </summary>
public static class MyDrawing
{
    public enum Samples
    {
        None,
        Samples2,
        Samples4,
        Samples8,
        Samples16,
        Samples32
    }

    public static Samples NumSamples = Samples.Samples4;

    [Serializable]
    public class BezierPoint
    {
        public Vector2 main;
        public Vector2 control1;
        public Vector2 control2;
    }

    /// <summary>
    /// Paints a line of the given width from one texture pixel point to another. Hardness sets the
    /// edge: the brush is full strength up to (1 - 1/hardness) of its radius and fades to nothing
    /// at the radius.
    /// </summary>
    public static Texture2D PaintLine(Vector2 from, Vector2 to, float width, Color color, float hardness, Texture2D tex)
    {
        int texWidth = tex.width;
        int texHeight = tex.height;
        float radius = width / 2f;
        int minX = Math.Max((int)Math.Floor(Math.Min(from.x, to.x) - radius), 0);
        int maxX = Math.Min((int)Math.Ceiling(Math.Max(from.x, to.x) + radius), texWidth - 1);
        int minY = Math.Max((int)Math.Floor(Math.Min(from.y, to.y) - radius), 0);
        int maxY = Math.Min((int)Math.Ceiling(Math.Max(from.y, to.y) + radius), texHeight - 1);
        if (minX > maxX || minY > maxY)
        {
            return tex;
        }

        int rows;
        int cols;
        getSampleGrid(out rows, out cols);
        Color[] pixels = tex.GetPixels();
        for (int y = minY; y <= maxY; y++)
        {
            for (int x = minX; x <= maxX; x++)
            {
                float strength = 0f;
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        Vector2 sample = new Vector2(x + (j + 0.5f) / cols, y + (i + 0.5f) / rows);
                        strength += brushStrength(distanceToSegment(sample, from, to), radius, hardness);
                    }
                }
                strength /= rows * cols;
                if (strength <= 0f)
                {
                    continue;
                }
                int index = y * texWidth + x;
                Color c = pixels[index];
                pixels[index] = new Color(c.r + (color.r - c.r) * strength, c.g + (color.g - c.g) * strength, c.b + (color.b - c.b) * strength, c.a + (color.a - c.a) * strength);
            }
        }
        tex.SetPixels(pixels);
        return tex;
    }

    static void getSampleGrid(out int rows, out int cols)
    {
        switch (NumSamples)
        {
            case Samples.Samples2:
                rows = 1; cols = 2;
                break;
            case Samples.Samples4:
                rows = 2; cols = 2;
                break;
            case Samples.Samples8:
                rows = 2; cols = 4;
                break;
            case Samples.Samples16:
                rows = 4; cols = 4;
                break;
            case Samples.Samples32:
                rows = 4; cols = 8;
                break;
            default:
                rows = 1; cols = 1;
                break;
        }
    }

    static float brushStrength(float distance, float radius, float hardness)
    {
        if (distance >= radius)
        {
            return 0f;
        }
        return Mathf.Clamp01((1f - distance / radius) * hardness);
    }

    static float distanceToSegment(Vector2 p, Vector2 a, Vector2 b)
    {
        Vector2 ab = b - a;
        float lengthSqr = ab.x * ab.x + ab.y * ab.y;
        float t = 0f;
        if (lengthSqr > 0f)
        {
            t = Mathf.Clamp01(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / lengthSqr);
        }
        Vector2 d = p - (a + ab * t);
        return d.magnitude;
    }
}
