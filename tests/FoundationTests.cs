/*
 * Checks Module1's memory manager and octree rebuild. 3000 blocks of class 27 must be distinct and
 * below int.MaxValue, and rebuilding a loaded tree must keep its live cell and point counts.
 */
using Xunit;

// Module1 and Module built as one program: layouts with 4-byte slots over the low arena.
public unsafe class FoundationTests
{
    [Fact]
    public void MemoryManagerServesManyBlocksAndSurvivesARebuild()
    {
        OcTree* tree = Module1.InitOcTree((OcTree*)Module1.@new(152));
        MemoryManager* mm = (MemoryManager*)*(uint*)tree;
        var seen = new System.Collections.Generic.HashSet<long>();
        for (int n = 0; n < 3000; n++)
        {
            byte* p = Module1.AllocateElementBlock(mm, 27);
            Assert.True((long)p > 0 && (long)p < int.MaxValue);
            // Dividing by 112 makes two blocks that start in the same 112-byte span collide.
            Assert.True(seen.Add((long)p / 112));
            *(int*)p = 1 | 32;
            *(int*)(p + 108) = n;
        }
        // The counter for class 27, at 144 + 4*27, is above 1 after 3000 blocks.
        Assert.True(*(int*)((byte*)mm + 144 + 4 * 27) > 1);
        Module1.ClearOcTree(tree);

        GLWindow* view = TestData.ViewOf(TestData.Block);
        OcTree* t = TestData.Tree(view);
        int cells = TestData.Live(t, 3), points = TestData.Live(t, 0);
        Module1.RebuildOcTree(t);
        Assert.Equal(cells, TestData.Live(t, 3));
        Assert.Equal(points, TestData.Live(t, 0));
    }
}
