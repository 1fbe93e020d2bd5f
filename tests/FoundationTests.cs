using Xunit;

// The two parts built as one program: layouts with 4-byte slots over the low arena.
public unsafe class FoundationTests
{
    static std.ha* Bytes(params byte[] values)
    {
        std.ha* v = (std.ha*)Crt.zalloc(16);
        Module.cnt(v, (uint)values.Length);
        for (int n = 0; n < values.Length; n++)
            ((byte*)*(int*)((byte*)v + 4))[n] = values[n];
        *(int*)((byte*)v + 8) = *(int*)((byte*)v + 4) + values.Length;
        return v;
    }

    static std.gz* Rows(params byte[][] rows)
    {
        std.gz* v = (std.gz*)Crt.zalloc(16);
        Module.cnm(v, (uint)rows.Length);
        for (int n = 0; n < rows.Length; n++)
            Module.ConstructByteVectorAt((std.ha*)(*(int*)((byte*)v + 4) + 16 * n), Bytes(rows[n]));
        *(int*)((byte*)v + 8) = *(int*)((byte*)v + 4) + 16 * rows.Length;
        return v;
    }

    static byte[][] Read(std.gz* v)
    {
        var rows = new byte[Module.cnk(v)][];
        for (int n = 0; n < rows.Length; n++)
        {
            std.ha* row = (std.ha*)(*(int*)((byte*)v + 4) + 16 * n);
            rows[n] = new byte[Module.cmr(row)];
            for (int k = 0; k < rows[n].Length; k++)
                rows[n][k] = ((byte*)*(int*)((byte*)row + 4))[k];
        }
        return rows;
    }

    [Fact]
    public void AssignRowsGrowsShrinksAndReallocates()
    {
        std.gz* target = Rows(new byte[] { 1 }, new byte[] { 2, 3 });
        Module.AssignRows(target, Rows(new byte[] { 4, 5, 6 }));
        Assert.Equal(new[] { new byte[] { 4, 5, 6 } }, Read(target));
        Module.AssignRows(target, Rows(new byte[] { 7 }, new byte[0], new byte[] { 8, 9 }, new byte[] { 10 }));
        Assert.Equal(new[] { new byte[] { 7 }, new byte[0], new byte[] { 8, 9 }, new byte[] { 10 } }, Read(target));
        std.ha* bytes = Bytes(1, 2, 3, 4);
        Module.AssignBytes(bytes, Bytes(9));
        Assert.Equal(1u, Module.cmr(bytes));
        Module.AssignBytes(bytes, Bytes(5, 6, 7, 8, 9, 10));
        Assert.Equal(6u, Module.cmr(bytes));
        Assert.Equal(10, ((byte*)*(int*)((byte*)bytes + 4))[5]);
    }

    [Fact]
    public void SelectedIndexWrapsOverTheListAt548()
    {
        CellComplex* c = (CellComplex*)Crt.zalloc(600);
        Module.SetSelectedIndex(c, 2);
        Assert.Equal(0, *(int*)((byte*)c + 564));
        int entries = (int)Crt.zalloc(48);
        *(int*)((byte*)c + 552) = entries;
        *(int*)((byte*)c + 556) = entries + 48;
        Module.SetSelectedIndex(c, 5);
        Assert.Equal(2, *(int*)((byte*)c + 564));
        Module.SetSelectedIndex(c, 0);
        Assert.Equal(1, *(int*)((byte*)c + 564));
    }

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
            Assert.True(seen.Add((long)p / 112));
            *(int*)p = 1 | 32;
            *(int*)(p + 108) = n;
        }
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
