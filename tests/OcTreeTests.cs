/*
 * Opens small volume and octree files and checks several things: element counts per dimension,
 * that shared elements are stored once, and that save and open round-trip byte for byte. It also
 * checks that a bad file leaves an empty tree on which steps and save change nothing. Finally, it
 * checks that the PLY export can be read by Module's reader.
 */
using System.IO;
using System.Linq;
using Xunit;

// Octree files and the complex a volume becomes.
public unsafe class OcTreeTests
{
    [Fact]
    public void OpenVolumeStoresEachSharedElementOnce()
    {
        // Two voxels side by side: 2 cells, 11 faces, 20 edges, 12 points.
        GLWindow* view = TestData.ViewOf(TestData.WriteVolume("pair.vol", 2, 1, 1, (x, y, z) => true));
        OcTree* tree = TestData.Tree(view);
        Assert.Equal(1, *(int*)((byte*)tree + 8));
        // Counts for dimensions 0 to 3 in order: points, edges, faces and cells.
        Assert.Equal(new[] { 12, 20, 11, 2 }, Enumerable.Range(0, 4).Select(d => TestData.Live(tree, d)));
        var keys = Module1.ListElements(tree).Select(e => (e.dim, e.x, e.y, e.z, e.axis)).ToList();
        // Equal counts before and after Distinct mean that no element key repeats.
        Assert.Equal(keys.Count, keys.Distinct().Count());
    }

    [Fact]
    public void SaveThenOpenGivesTheSameTree()
    {
        GLWindow* view = TestData.ViewOf(TestData.Slab);
        Module1.ApplyTreeStepEight(view);
        string first = TestData.Temp("first.oct"), second = TestData.Temp("second.oct");
        Module1.SaveOcTreeFile(view, TestData.C(first));
        GLWindow* other = (GLWindow*)Crt.zalloc(264);
        Module1.OpenOcTreeFile(other, TestData.C(first));
        Module1.SaveOcTreeFile(other, TestData.C(second));
        // Saving the reopened tree reproduces the first file's bytes exactly.
        Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(second));
        Assert.Equal(TestData.Live(TestData.Tree(view), 2), TestData.Live(TestData.Tree(other), 2));
    }

    [Fact]
    public void AFileThatIsNotATreeLeavesTheTreeEmptyAndStepsAndSaveDoNothing()
    {
        string bad = TestData.Temp("bad.oct"), saved = TestData.Temp("kept.oct");
        File.WriteAllText(bad, "OCTREE\n\u0003\0\0\0\u0000");
        File.WriteAllText(saved, "an earlier tree");
        GLWindow* view = (GLWindow*)Crt.zalloc(264);
        Module1.OpenOcTreeFile(view, TestData.C(bad));
        // The word at tree+4 stays 0 after the bad file, just as it does after the nonexistent
        // volume below.
        Assert.Equal(0u, *(uint*)((byte*)TestData.Tree(view) + 4));
        Module1.ApplyTreeStepOne(view);
        Module1.ApplyTreeStepSix(view);
        Module1.SaveOcTreeFile(view, TestData.C(saved));
        // When the tree is empty, save leaves the earlier file untouched.
        Assert.Equal("an earlier tree", File.ReadAllText(saved));
        Module1.OpenVolumeFile(view, TestData.C(TestData.Temp("missing.vol")));
        Assert.Equal(0u, *(uint*)((byte*)TestData.Tree(view) + 4));
    }

    [Fact]
    public void ExportWritesAPlyThePlyReaderReads()
    {
        GLWindow* view = TestData.ViewOf(TestData.Block);
        string path = TestData.Temp("export.ply");
        Module1.ExportOcTreeFile(view, TestData.C(path));
        PlyFile* ply = Module.ply_open_for_reading(TestData.C(path));
        Assert.True(ply != null);
        // Each of the 108 faces brings its own four vertices, giving 432 vertices.
        Assert.Equal(108 * 4, Module.ply_get_element_description(ply, TestData.C("vertex")));
        Assert.Equal(108, Module.ply_get_element_description(ply, TestData.C("face")));
        Module.ply_close(ply);
    }
}
