// Stand-in for the RhinoCommon members that Rhino3dm lacks (Brep.CreatePlanarBreps, Curve.ProjectToPlane,
// Mesh.GetNakedEdges), doing the work with Rhino3dm.
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public static class GeometryExtensions
    {
        extension(Brep)
        {
            /// <summary>
            /// Closed planar curves become trimmed planar breps; a curve inside another is a hole of it, and a curve
            /// inside a hole starts a new brep. Null when no brep can be made.
            /// </summary>
            public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops, double tolerance)
            {
                if (inputLoops == null) return null;
                var loops = new List<Curve>();
                var planes = new List<Plane>();
                foreach (var curve in inputLoops)
                {
                    if (curve != null && curve.IsClosed && curve.TryGetPlane(out Plane plane, tolerance))
                    {
                        loops.Add(curve);
                        planes.Add(plane);
                    }
                }
                // depth = how many other loops hold this one; the parent is the innermost of those
                var depth = new int[loops.Count];
                var parent = Enumerable.Repeat(-1, loops.Count).ToArray();
                for (int i = 0; i < loops.Count; i++)
                {
                    for (int j = 0; j < loops.Count; j++)
                    {
                        if (i == j || !Inside(loops[i].PointAtStart, loops[j], planes[j])) continue;
                        depth[i]++;
                        if (parent[i] < 0 || Inside(loops[j].PointAtStart, loops[parent[i]], planes[parent[i]])) parent[i] = j;
                    }
                }
                var breps = new List<Brep>();
                for (int i = 0; i < loops.Count; i++)
                {
                    if (depth[i] % 2 == 1) continue;
                    Brep brep = Brep.CreateTrimmedPlane(planes[i], loops[i]);
                    if (brep == null) continue;
                    for (int h = 0; h < loops.Count; h++)
                    {
                        if (parent[h] == i && depth[h] % 2 == 1)
                            brep.Loops.AddPlanarFaceLoop(0, BrepLoopType.Inner, new[] { loops[h] });
                    }
                    brep.Compact();
                    breps.Add(brep);
                }
                return breps.Count > 0 ? breps.ToArray() : null;
            }
        }

        extension(Curve)
        {
            /// <summary>
            /// A new curve flattened onto the plane along its normal; null when the projection fails.
            /// </summary>
            public static Curve ProjectToPlane(Curve curve, Plane plane)
            {
                Curve projected = curve.DuplicateCurve();
                return projected.Transform(Transform.PlanarProjection(plane)) ? projected : null;
            }
        }

        extension(Mesh mesh)
        {
            /// <summary>
            /// The edges used by one face only, chained into polylines; a closed loop repeats its first point.
            /// Null when the mesh has no such edge.
            /// </summary>
            public Polyline[] GetNakedEdges()
            {
                var edges = new List<IndexPair>();
                for (int i = 0; i < mesh.TopologyEdges.Count; i++)
                {
                    if (mesh.TopologyEdges.GetConnectedFaces(i).Length == 1) edges.Add(mesh.TopologyEdges.GetTopologyVertices(i));
                }
                if (edges.Count == 0) return null;
                var polylines = new List<Polyline>();
                while (edges.Count > 0)
                {
                    var chain = new List<int> { edges[0].I, edges[0].J };
                    edges.RemoveAt(0);
                    for (int k = edges.FindIndex(e => e.I == chain.Last() || e.J == chain.Last()); k >= 0 && chain[0] != chain.Last();
                         k = edges.FindIndex(e => e.I == chain.Last() || e.J == chain.Last()))
                    {
                        chain.Add(edges[k].I == chain.Last() ? edges[k].J : edges[k].I);
                        edges.RemoveAt(k);
                    }
                    polylines.Add(new Polyline(chain.Select(v => (Point3d)mesh.TopologyVertices[v])));
                }
                return polylines.ToArray();
            }
        }

        // Even-odd test of a point against the loop sampled as a polygon in the loop's plane.
        static bool Inside(Point3d point, Curve loop, Plane plane)
        {
            const int samples = 128;
            plane.RemapToPlaneSpace(point, out Point3d p);
            var polygon = new List<Point3d>();
            for (int s = 0; s < samples; s++)
            {
                plane.RemapToPlaneSpace(loop.PointAt(loop.Domain.ParameterAt(s / (double)samples)), out Point3d q);
                polygon.Add(q);
            }
            bool inside = false;
            for (int a = 0, b = samples - 1; a < samples; b = a++)
            {
                if ((polygon[a].Y > p.Y) != (polygon[b].Y > p.Y) &&
                    p.X < (polygon[b].X - polygon[a].X) * (p.Y - polygon[a].Y) / (polygon[b].Y - polygon[a].Y) + polygon[a].X)
                    inside = !inside;
            }
            return inside;
        }
    }
}
