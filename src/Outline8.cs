/*
 * Draws eight shadow copies of a UI graphic, one toward each neighbouring direction on a grid. The
 * copies are spaced by effectDistance on each axis and together form an outline around the
 * original.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Outline8 : ModifiedShadow
{
    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
        {
            return;
        }

        // The list needs eight shadow copies plus the original vertices.
        var neededCapacity = verts.Count * 9;
        if (verts.Capacity < neededCapacity)
            verts.Capacity = neededCapacity;

        var start = 0;
        var end = verts.Count;

        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                // Offset (0, 0) is skipped because it would sit exactly under the graphic.
                if (x == 0 && y == 0)
                    continue;

                int next = start + end;
                ApplyShadow(verts, effectColor, start, next, effectDistance.x * x, effectDistance.y * y);
                start = next;
            }
        }
    }

}
