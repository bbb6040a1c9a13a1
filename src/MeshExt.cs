/*
 * Rebuilds a mesh's triangle list by ear clipping, treating the vertices in array order as a
 * polygon outline in the xy plane. It walks a shrinking copy of the vertices and cuts off each
 * corner that turns the accepted way and holds no other vertex. Each cut triangle is recorded by
 * its original vertex indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MeshExt
{
    // http://www.geometrictools.com/Documentation/TriangulationByEarClipping.pdf
    
    public static void Triangulate(this Mesh self)
    {
        List<Vector3> vertices = new List<Vector3>(self.vertices);
        List<int> indices = new List<int>();
        // indices maps each remaining position back to the mesh's original vertex index.
        List<int> triangles = new List<int>();

        for (int i = 0; i < vertices.Count; i++)
        {
            indices.Add(i);
        }

        int counter = 0;
        int index = 0;
        for (; vertices.Count >= 3; index++)
        {
            counter++;
            // Caps the walk at 10000 steps. On breaking out, the triangles found so far are still
            // written to the mesh.
            if (counter > 10000)
            {
                Debug.LogError("Infinite loop detected.");
                break;
            }

            if (index >= vertices.Count)
            {
                index = 0;
            }

            int indexA = (index + 1) % vertices.Count;
            int indexB = (index + 2) % vertices.Count;

            float angle1 = Mathf.Atan2(vertices[indexA].y - vertices[index].y, vertices[indexA].x - vertices[index].x);
            float angle2 = Mathf.Atan2(vertices[indexB].y - vertices[indexA].y, vertices[indexB].x - vertices[indexA].x);

            // Left turns are skipped, so ears are taken only at right-turning corners, which are
            // the convex corners of a clockwise outline.
            if (MathExt.WrapPI(angle2 - angle1) > 0.0f)
            {
                continue;
            }
            
            bool containsPoint = false;
            for (int i = 0; i < vertices.Count; i++)
            {
                if (i != index && i != indexA && i != indexB && MathExt.IsPointInsideTriangle(vertices[i], vertices[index], vertices[indexA], vertices[indexB]))
                {
                    containsPoint = true;
                    break;
                }
            }
            if (containsPoint)
            {
                continue;
            }

            triangles.Add(indices[index]);
            triangles.Add(indices[indexA]);
            triangles.Add(indices[indexB]);
            
            vertices.RemoveAt(indexA);
            indices.RemoveAt(indexA);
            // Removing the middle vertex and stepping back makes the next pass retry the same
            // position. A square yields two triangles, six indices.
            index--;
        }

        self.triangles = triangles.ToArray();
    }
}
