/*
 * Draws a UI graphic several times, offset around rings of points, to make an outline. There are
 * circleCount rings whose radii split effectDistance evenly. The first ring uses firstSample
 * points, and each ring after it adds sampleIncrement more. The vertex work runs inside
 * ModifyVertices, which ModifiedShadow calls with the graphic's triangle stream. Each property
 * setter clamps its value and marks the graphic's vertices dirty so the mesh is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleOutline : ModifiedShadow
{
    [SerializeField]
    private int m_circleCount = 2;
    public int circleCount
    {
        get
        {
            return m_circleCount;
        }
        set
        {
            // At least one ring is kept, which also keeps the division by circleCount in
            // ModifyVertices away from zero.
            m_circleCount = Mathf.Max(value, 1);
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
        }
    }

    [Space]
    [SerializeField]
    private int m_firstSample = 4;
    public int firstSample
    {
        get
        {
            return m_firstSample;
        }
        set
        {
            // At least two points per ring, so the angle step stays below a full turn.
            m_firstSample = Mathf.Max(value, 2);
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
        }
    }

    [SerializeField]
    private int m_sampleIncrement = 2;
    public int sampleIncrement
    {
        get
        {
            return m_sampleIncrement;
        }
        set
        {
            m_sampleIncrement = Mathf.Max(value, 1);
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
        }
    }

    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
        {
            return;
        }

        // Total shadow copies over all rings, as an arithmetic series. For example, firstSample 4,
        // increment 2 and 2 circles give ((8 + 2) * 2) / 2 = 10, which is 4 + 6.
        int capacity = ((m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount) / 2;
        int oldVertCount = verts.Count;
        // The list ends up with one copy of the original vertices per sample plus the original, so
        // reserving this up front avoids repeated growth.
        int newVertCount = oldVertCount * (capacity + 1);
        if (verts.Capacity < newVertCount)
        {
            verts.Capacity = newVertCount;
        }

        int start = 0;
        int end = verts.Count;

        int sampleCount = m_firstSample;
        // Ring j gets radius j times this step, so the last ring sits exactly at effectDistance.
        float radiusXDelta = effectDistance.x / circleCount;
        float radiusYDelta = effectDistance.y / circleCount;

        for (int j = 1; j <= m_circleCount; ++j)
        {
            float radiusX = radiusXDelta * j;
            float radiusY = radiusYDelta * j;
            float angleDelta = 360f * Mathf.Deg2Rad / sampleCount;
            // Odd rings are rotated by half a step so their points fall between those of the
            // neighbouring rings.
            float startAngle = (j % 2) * angleDelta * 0.5f;
            for (int i = 0; i < sampleCount; ++i)
            {
                // Each ApplyShadow call handles a window of the original vertex count, and the
                // list grows by that count, so the window moves forward by end each time.
                int next = start + end;
                ApplyShadow(verts, effectColor, start, next, radiusX * Mathf.Cos(startAngle), radiusY * Mathf.Sin(startAngle));
                start = next;
                startAngle += angleDelta;
            }
            sampleCount += m_sampleIncrement;
        }
    }
}
