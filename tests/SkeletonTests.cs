/*
 * Builds box meshes as ASCII PLY files, loads and voxelizes them into a cell complex, skeletonizes
 * them and checks how many cells of each dimension remain. Every test follows the same order:
 * BoxesPly writes the file, Voxelized loads it into a zero-filled block, and Count reads the
 * per-dimension cell arrays straight from that block's memory. The Slab and Rod files are written
 * once, when the class is first used, and are shared by the tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The skeleton panel's jobs on meshes: voxelize, skeletonize, clear.
public unsafe class SkeletonTests
{
    /// <summary>
    /// Each box is six floats, the minimum x, y, z followed by the maximum x, y, z. Corner c takes
    /// its x from bit 2, its y from bit 1 and its z from bit 0, where 0 picks the minimum and 1 the
    /// maximum. For example, c = 5 (binary 101) gives (max x, min y, max z).
    /// </summary>
    internal static string BoxesPly(string name, params float[][] boxes)
    {
        var v = new List<string>();
        var f = new List<string>();
        foreach (float[] b in boxes)
        {
            // Offset for this box's face indices, so that the second box's quads refer to vertices
            // 8..15 rather than to the first box's corners.
            int o = v.Count;
            for (int c = 0; c < 8; c++)
                v.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", b[(c >> 2) * 3], b[(c >> 1 & 1) * 3 + 1], b[(c & 1) * 3 + 2]));
            // Each quad is one side of the box. {0,1,3,2} is the minimum-x side and {4,6,7,5} the
            // maximum-x side, each wound so that its normal points out of the box.
            foreach (int[] q in new[] { new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 }, new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 } })
                f.Add("4 " + string.Join(" ", q.Select(i => i + o)));
        }
        string path = TestData.Temp(name);
        // The vertex and face counts in the header are taken after all boxes have been added, so
        // they match the lines that follow.
        File.WriteAllText(path, "ply\nformat ascii 1.0\ncomment boxes\nelement vertex " + v.Count + "\nproperty float x\nproperty float y\nproperty float z\n" +
            "element face " + f.Count + "\nproperty list uchar int vertex_indices\nend_header\n" + string.Join("\n", v) + "\n" + string.Join("\n", f) + "\n");
        return path;
    }

    /// <summary>
    /// The complex is a zeroed 600-byte block, and loading must succeed before voxelizing at the
    /// given resolution.
    /// </summary>
    internal static CellComplex* Voxelized(string ply, int resolution)
    {
        CellComplex* c = (CellComplex*)Crt.zalloc(600);
        Assert.True(Module.LoadMesh(c, TestData.C(ply)));
        Module.Voxelize(c, resolution);
        return c;
    }

    /// <summary>
    /// For dimension dim, the cell vector sits at byte 16 * dim of the complex and its
    /// element-pointer array at 16 * dim + 4. A cell counts as live when the int at byte 4 of its
    /// element is zero; with live false, every element is counted.
    /// </summary>
    internal static int Count(CellComplex* c, int dim, bool live = true)
    {
        int n = (int)Module.VectorSize((std.vector_elementptr*)((byte*)c + 16 * dim)), count = 0;
        for (int i = 0; i < n; i++)
            if (!live || *(int*)(((int*)*(int*)((byte*)c + 16 * dim + 4))[i] + 4) == 0) count++;
        return count;
    }

    internal static string Slab = BoxesPly("slab.ply", new float[] { 0, 0, 0, 4, 4, 0.75f });
    internal static string Rod = BoxesPly("rod.ply", new float[] { 0, 0, 0, 0.6f, 0.6f, 4 });

    [Fact]
    public void VoxelizingAClosedBoxFillsItsInside()
    {
        // The inside of the cube becomes 8 x 8 x 8 = 512 cells, and their corners form a 9 x 9 x 9
        // = 729 grid of vertices.
        CellComplex* c = Voxelized(BoxesPly("cube.ply", new float[] { 0, 0, 0, 2, 2, 2 }), 10);
        Assert.Equal(512, Count(c, 3));
        Assert.Equal(9 * 9 * 9, Count(c, 0));
    }

    [Fact]
    public void SkeletonsOfASlabAndARodAreASurfaceAndACurve()
    {
        CellComplex* slab = Voxelized(Slab, 24);
        // Thinning the slab removes every 3-cell and leaves a surface of more than 100 faces.
        Module.RunSkeletonization(slab, 4, 4);
        Assert.Equal(0, Count(slab, 3));
        Assert.True(Count(slab, 2) > 100);
        // The module's iteration count must exceed 2 and match the int kept at byte 316 of the
        // complex.
        Assert.True(Module.iterNum > 2 && *(int*)((byte*)slab + 316) == Module.iterNum);

        CellComplex* rod = Voxelized(Rod, 24);
        Module.RunSkeletonization(rod, 4, 4);
        // The rod thins to edges only, with no faces left.
        Assert.Equal(0, Count(rod, 2));
        Assert.True(Count(rod, 1) > 8);

        // A threshold above the slab's bare life keeps no surface.
        CellComplex* thin = Voxelized(Slab, 24);
        Module.RunSkeletonization(thin, 30, 30);
        Assert.True(Count(thin, 2) < 2);
    }

    [Fact]
    public void PrepareAndFinishGiveTheSameSkeletonAsRun()
    {
        // Two complexes are voxelized from the same mesh, so their counts can be compared cell for
        // cell.
        CellComplex* run = Voxelized(Slab, 16), steps = Voxelized(Slab, 16);
        Module.RunSkeletonization(run, 3, 3);
        Module.PrepareSkeletonization(steps, 3, 3);
        // The total 3-cells in the run complex, live or not, must equal the live 3-cells after
        // Prepare alone.
        Assert.Equal(Count(run, 3, false), Count(steps, 3));
        Module.FinishSkeletonization(steps);
        for (int d = 0; d < 4; d++)
            Assert.Equal(Count(run, d), Count(steps, d));
    }

    [Fact]
    public void FinishAfterARevoxelizeWorksOnTheNewComplex()
    {
        // The expected counts come from a complex that was only voxelized at 8. Finish must
        // therefore leave the revoxelized complex exactly as a plain voxelization.
        CellComplex* c = Voxelized(Slab, 24), other = Voxelized(Slab, 8);
        Module.PrepareSkeletonization(c, 3, 3);
        Module.Voxelize(c, 8);
        Module.FinishSkeletonization(c);
        for (int d = 0; d < 4; d++)
            Assert.Equal(Count(other, d), Count(c, d));
    }

    [Fact]
    public void ResetGraphAfterANewSkeletonizationShowsTheNewSkeleton()
    {
        // A short run, graph setup and cut curve ends come first, so the second skeletonization
        // replaces a skeleton that already has a graph.
        CellComplex* c = Voxelized(Rod, 24);
        Module.RunSkeletonization(c, 1, 1);
        Module.InitializeGraph(c);
        Module.CutCurveEnds(c, 2);
        Module.RunSkeletonization(c, 12, 12);
        // The value at byte 316 and the live edge count are recorded after the second run.
        // ResetGraph must keep both unchanged.
        int time = *(int*)((byte*)c + 316), edges = Count(c, 1);
        Module.ResetGraph(c);
        Assert.Equal(time, *(int*)((byte*)c + 316));
        Assert.Equal(edges, Count(c, 1));
    }

    [Fact]
    public void ClearAllLeavesNothing()
    {
        CellComplex* c = Voxelized(Slab, 16);
        Module.RunSkeletonization(c, 3, 3);
        // ClearAll must empty all four cell vectors, counting dead cells too, and zero the ints at
        // bytes 552 and 316.
        Module.ClearAll(c);
        for (int d = 0; d < 4; d++)
            Assert.Equal(0, Count(c, d, false));
        Assert.Equal(0, *(int*)((byte*)c + 552));
        Assert.Equal(0, *(int*)((byte*)c + 316));
    }
}
