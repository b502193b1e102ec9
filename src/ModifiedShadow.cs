/*
 * Lets subclasses edit a UI mesh as a plain vertex list. The mesh is copied into a pooled list as
 * a triangle stream and passed to ModifyVertices. The mesh is then rebuilt from the edited list,
 * and the list goes back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModifiedShadow : Shadow
{
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        var verts = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(verts);

        ModifyVertices(verts);

        // Clearing first makes the mesh hold only the edited stream.
        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
        ListPool<UIVertex>.Release(verts);
    }

    /// <summary>
    /// The base version leaves the list unchanged, so the mesh comes out as it went in.
    /// </summary>
    public virtual void ModifyVertices(List<UIVertex> verts)
    {
        //we don't do anything
    }
}
