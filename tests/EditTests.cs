/*
 * Runs skeleton edits on voxelized box meshes and checks face, edge and part counts read straight
 * from the complex. Skeleton voxelizes at a given resolution and skeletonizes with one threshold
 * for both faces and edges. Each test then calls one entry point, sometimes twice or on two
 * complexes, and compares the counts before and after.
 */
using System.Linq;
using Xunit;

// Skeleton analysis and edits, each through its entry point.
public unsafe class EditTests
{
    static CellComplex* Skeleton(string ply, int resolution, float threshold)
    {
        CellComplex* c = SkeletonTests.Voxelized(ply, resolution);
        Module.RunSkeletonization(c, threshold, threshold);
        return c;
    }

    [Fact]
    public void OpeningRemovesAOneVoxelSpurAndKeepsTheThickPart()
    {
        // A plate with a thin fin on one edge: the skeleton is a sheet with a spur strip.
        string ply = SkeletonTests.BoxesPly("spur.ply", new float[] { 0, 0, 0, 4, 4, 0.75f }, new float[] { 4, 1.8f, 0.3f, 4.3f, 2.2f, 0.45f });
        CellComplex* c = Skeleton(ply, 28, 3);
        int faces = SkeletonTests.Count(c, 2);
        Module.SetFirstErosionDilation(c, 1, 1);
        int after = SkeletonTests.Count(c, 2);
        // Opening trims the spur faces but keeps more than three quarters of them; a second
        // opening finds nothing left to trim.
        Assert.True(after < faces && after > faces * 3 / 4);
        Module.SetFirstErosionDilation(c, 1, 1);
        Assert.Equal(after, SkeletonTests.Count(c, 2));
    }

    [Fact]
    public void TheGraphOfTwoRodsHasTwoPartsAndTheSelectionWraps()
    {
        string ply = SkeletonTests.BoxesPly("rods.ply", new float[] { 0, 0, 0, 0.6f, 0.6f, 4 }, new float[] { 2, 0, 0, 2.6f, 0.6f, 4 });
        CellComplex* c = Skeleton(ply, 24, 4);
        Module.InitializeGraph(c);
        // The part count is the bytes between the list's start at 552 and its end at 556, at 16
        // bytes per part.
        Assert.Equal(2, (*(int*)((byte*)c + 556) - *(int*)((byte*)c + 552)) / 16);
        Assert.Equal(4, *(int*)((byte*)c + 416));
        Module.SetSelectedIndex(c, 3);
        // With two parts, 3 wraps to 1, while 2 stays 2.
        Assert.Equal(1, *(int*)((byte*)c + 564));
        Module.SetSelectedIndex(c, 2);
        Assert.Equal(2, *(int*)((byte*)c + 564));
    }

    [Fact]
    public void RepeatedCutsShortenCurvesAndResetGraphRestoresThem()
    {
        CellComplex* c = Skeleton(SkeletonTests.Rod, 24, 4);
        Module.InitializeGraph(c);
        int edges = SkeletonTests.Count(c, 1);
        Module.CutCurveEnds(c, 3);
        // Three rounds remove 6 edges: two per round, one at each end of the rod.
        Assert.Equal(edges - 6, SkeletonTests.Count(c, 1));
        // After cutting, the display time at 316 equals the value at 404.
        Assert.Equal(*(int*)((byte*)c + 316), *(int*)((byte*)c + 404));
        Module.ResetGraph(c);
        Assert.Equal(edges, SkeletonTests.Count(c, 1));
        Assert.Equal(0, *(int*)((byte*)c + 396));
    }

    [Fact]
    public void PatchSizesRemoveSmallerParts()
    {
        string ply = SkeletonTests.BoxesPly("two.ply", new float[] { 0, 0, 0, 4, 4, 0.75f }, new float[] { 0, 0, 2, 1.5f, 1.5f, 2.75f });
        CellComplex* c = SkeletonTests.Voxelized(ply, 28);
        Module.SetPatchSizes(c, 0, 0);
        Module.RunSkeletonization(c, 3, 3);
        int both = SkeletonTests.Count(c, 2);
        CellComplex* d = SkeletonTests.Voxelized(ply, 28);
        // A face patch size of a third of the faces from both plates drops the smaller plate and
        // leaves one part.
        Module.SetPatchSizes(d, both / 3, 0);
        Module.RunSkeletonization(d, 3, 3);
        Assert.True(SkeletonTests.Count(d, 2) > both / 2 && SkeletonTests.Count(d, 2) < both);
        Assert.Equal(1, (*(int*)((byte*)d + 556) - *(int*)((byte*)d + 552)) / 16);
    }

    [Fact]
    public void TheS1ModeClearsSurfacesOrCurves()
    {
        string ply = SkeletonTests.BoxesPly("bracket.ply", new float[] { 0, 0, 0, 4, 4, 0.6f }, new float[] { 1.75f, 1.75f, 0.6f, 2.25f, 2.25f, 3.5f });
        CellComplex* surfaces = Skeleton(ply, 28, 4), curves = Skeleton(ply, 28, 4);
        Assert.True(SkeletonTests.Count(surfaces, 2) > 0);
        Module.ApplyS1Mode(surfaces, true);
        Assert.Equal(0, SkeletonTests.Count(surfaces, 2));
        Assert.True(SkeletonTests.Count(surfaces, 1) > 5);
        Module.ApplyS1Mode(curves, false);
        Assert.True(SkeletonTests.Count(curves, 2) > 0);
        // In curve mode every live edge lies on a live face, so no bare edges remain.
        Assert.Equal(SkeletonTests.Count(curves, 1), CountEdgesOnFaces(curves));
    }

    static int CountEdgesOnFaces(CellComplex* c)
    {
        // The edges are listed at c+16, with their addresses starting at c+20; faces are reached
        // through the table at c+36.
        int n = (int)Module.VectorSize((std.vector_elementptr*)((byte*)c + 16)), count = 0;
        for (int i = 0; i < n; i++)
        {
            byte* e = (byte*)((int*)*(int*)((byte*)c + 20))[i];
            int* co = Module.GetCoboundary((elementU_1d*)e);
            bool onFace = false;
            // Each edge has four face slots. A negative slot is empty, and a face counts only if
            // its removal time is 0.
            for (int k = 0; k < 4; k++)
                onFace |= co[k] >= 0 && *(int*)(((int*)*(int*)((byte*)c + 36))[co[k]] + 4) == 0;
            if (*(int*)(e + 4) == 0 && onFace) count++;
        }
        return count;
    }
}
