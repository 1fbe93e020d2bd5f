/*
 * Runs the octree steps through their wrapper functions on small volumes. Each test loads a volume
 * into a view block with TestData.ViewOf and reads the tree back with TestData.Tree. Thinned is
 * the common path: step nine first, then step eight repeated until the module's static dbStop flag
 * is raised, capped at 40 rounds. Because dbStop is shared by every test, each thinning starts
 * with step nine, which the tests show clears it again. Results are checked as live, kept and
 * counter values per dimension.
 */
using Xunit;

// The octree steps, each through its wrapper, on trees from small volumes.
public unsafe class StepTests
{
    /// <summary>
    /// Asserts that the stop flag is reached within 40 rounds of step eight. Otherwise the tree
    /// would be checked half thinned.
    /// </summary>
    static GLWindow* Thinned(string volume)
    {
        GLWindow* view = TestData.ViewOf(volume);
        Module1.ApplyTreeStepNine(view);
        for (int n = 0; n < 40 && !Module1.dbStop; n++)
            Module1.ApplyTreeStepEight(view);
        Assert.True(Module1.dbStop);
        return view;
    }

    [Fact]
    public void StepEightThinsASlabToASurfaceAndARodToACurve()
    {
        OcTree* slab = TestData.Tree(Thinned(TestData.Slab));
        Assert.Equal(0, TestData.Live(slab, 3));
        Assert.True(TestData.Kept(slab, 2) >= 16);
        // The counter for dimension 3 equals the slab's voxel count, 16 x 16 x 3 = 768.
        Assert.Equal(768, TestData.Counter(slab, 3));

        OcTree* rod = TestData.Tree(Thinned(TestData.Rod));
        Assert.Equal(0, TestData.Live(rod, 2));
        Assert.True(TestData.Kept(rod, 1) >= 3);
    }

    // Through the main window: the step buttons' own callbacks on the window's view.
    [Fact]
    public void StepEightStopsAndStepNineLetsItRunAgain()
    {
        MainFrm* frm = Module1.CreateMainFrm();
        // The frame keeps the view at byte 48 and the step buttons from byte 8 in 4-byte slots.
        // Slot index 7 is therefore step eight and slot index 8 is step nine.
        GLWindow* view = (GLWindow*)WindowTests.Slot(frm, 48);
        Module1.OpenVolumeFile(view, TestData.C(TestData.Slab));
        Fl_Widget* eight = (Fl_Widget*)WindowTests.Slot(frm, 8 + 4 * 7);
        Fl_Widget* nine = (Fl_Widget*)WindowTests.Slot(frm, 8 + 4 * 8);
        Module1.DispatchCallback(nine, null);
        for (int n = 0; n < 40 && !Module1.dbStop; n++)
            Module1.DispatchCallback(eight, null);
        Assert.True(Module1.dbStop);
        OcTree* tree = TestData.Tree(view);
        int faces = TestData.Live(tree, 2);
        // Once stopped, another press of step eight must not remove any face.
        Module1.DispatchCallback(eight, null);
        Assert.Equal(faces, TestData.Live(tree, 2));
        // Step nine clears the stop flag, the kept face marks and the face counter, so the next
        // step eight removes faces again.
        Module1.DispatchCallback(nine, null);
        Assert.False(Module1.dbStop);
        Assert.Equal(0, TestData.Kept(tree, 2));
        Assert.Equal(0, TestData.Counter(tree, 2));
        Module1.DispatchCallback(eight, null);
        Assert.True(TestData.Live(tree, 2) < faces);
    }

    [Fact]
    public void AReopenedTreeThinsAsAFreshOne()
    {
        OcTree* fresh = TestData.Tree(Thinned(TestData.Slab));
        GLWindow* view = TestData.ViewOf(TestData.Slab);
        Module1.ApplyTreeStepNine(view);
        // Three rounds of step eight leave a partly thinned tree. Reopening the same volume must
        // discard that state, so that the thinning afterwards matches the fresh one in the int at
        // byte 12 and in every live count and counter.
        for (int n = 0; n < 3; n++)
            Module1.ApplyTreeStepEight(view);
        Module1.OpenVolumeFile(view, TestData.C(TestData.Slab));
        for (int n = 0; n < 40 && !Module1.dbStop; n++)
            Module1.ApplyTreeStepEight(view);
        OcTree* tree = TestData.Tree(view);
        Assert.Equal(*(int*)((byte*)fresh + 12), *(int*)((byte*)tree + 12));
        for (int d = 0; d < 4; d++)
        {
            Assert.Equal(TestData.Live(fresh, d), TestData.Live(tree, d));
            Assert.Equal(TestData.Counter(fresh, d), TestData.Counter(tree, d));
        }
    }

    [Fact]
    public void StepOneRestoresAndKeepsEverything()
    {
        // The 3 x 3 x 3 block has 27 cubes and 4 x 4 x 4 = 64 vertices. After thinning, step one
        // must bring them all back and mark them kept.
        GLWindow* view = Thinned(TestData.Block);
        Module1.ApplyTreeStepOne(view);
        OcTree* tree = TestData.Tree(view);
        Assert.Equal(27, TestData.Kept(tree, 3));
        Assert.Equal(64, TestData.Kept(tree, 0));
    }

    [Fact]
    public void StepTwoCollapsesToThePartsStepsThreeAndFourKept()
    {
        GLWindow* block = TestData.ViewOf(TestData.Block);
        Module1.ApplyTreeStepTwo(block);
        OcTree* tree = TestData.Tree(block);
        // After step two the block's Euler characteristic, vertices − edges + faces − cubes, must
        // still be 1, and no cube may remain.
        Assert.Equal(1, TestData.Live(tree, 0) - TestData.Live(tree, 1) + TestData.Live(tree, 2) - TestData.Live(tree, 3));
        Assert.Equal(0, TestData.Live(tree, 3));

        // Thin a slab halfway, keep its surface (step three) and collapse: the surface stays.
        GLWindow* slab = TestData.ViewOf(TestData.Slab);
        Module1.ApplyTreeStepNine(slab);
        Module1.ApplyTreeStepEight(slab);
        Module1.ApplyTreeStepEight(slab);
        Module1.ApplyTreeStepThree(slab);
        Module1.ApplyTreeStepTwo(slab);
        Assert.True(TestData.Live(TestData.Tree(slab), 2) >= 64);

        // The rod follows the same path as the slab, with step four keeping the curve so that the
        // collapse leaves at least 8 edges.
        GLWindow* rod = TestData.ViewOf(TestData.Rod);
        Module1.ApplyTreeStepNine(rod);
        Module1.ApplyTreeStepEight(rod);
        Module1.ApplyTreeStepEight(rod);
        Module1.ApplyTreeStepFour(rod);
        Module1.ApplyTreeStepTwo(rod);
        Assert.True(TestData.Live(TestData.Tree(rod), 1) >= 8);
    }

    /// <summary>
    /// The memory manager pointer is the tree's first 32-bit word. Each of the 30 lists adds its
    /// int at the count offset times 65536, minus its int at the remaining offset. Lists 0 and 1
    /// read bytes 4/8 and 20/24; list k ≥ 2 reads 144 + 4(k − 2) and 256 + 4(k − 2), so list 3
    /// reads 148 and 260.
    /// </summary>
    static long BytesInUse(OcTree* tree)
    {
        MemoryManager* mm = (MemoryManager*)*(uint*)tree;
        long used = 0;
        for (int list = 0; list < 30; list++)
        {
            int count = list == 0 ? 4 : list == 1 ? 20 : 144 + 4 * (list - 2);
            int rem = list == 0 ? 8 : list == 1 ? 24 : 256 + 4 * (list - 2);
            used += *(int*)((byte*)mm + count) * 65536L - *(int*)((byte*)mm + rem);
        }
        return used;
    }

    [Fact]
    public void StepFiveKeepsTheDrawingAndShrinksTheMemory()
    {
        GLWindow* view = Thinned(TestData.Slab);
        OcTree* tree = TestData.Tree(view);
        int faces = TestData.Live(tree, 2), edges = TestData.Live(tree, 1);
        long before = BytesInUse(tree);
        Module1.ApplyTreeStepFive(view);
        Assert.Equal(faces, TestData.Live(tree, 2));
        Assert.Equal(edges, TestData.Live(tree, 1));
        // Step five must leave no dropped element in the tree, yet keep the drawing's live face
        // and edge counts and cut the measured memory by more than half.
        Assert.DoesNotContain(Module1.ListElements(tree), e => Module1.IsDropped(*e.p));
        Assert.True(BytesInUse(tree) < before / 2);
    }

    /// <summary>
    /// Counts live edges with no live coface, the curve parts that border no face. The coface array
    /// returned through c is not read.
    /// </summary>
    static int BareEdges(OcTree* tree)
    {
        int count = 0;
        foreach (var e in Module1.ListElements(tree))
        {
            int* c;
            if (e.dim == 1 && !Module1.IsDropped(*e.p) && Module1.LiveCofaces(tree, e, &c) == 0)
                count++;
        }
        return count;
    }

    [Fact]
    public void StepsSixAndSevenPruneCurvesAndSurfacesButNotKeptOnes()
    {
        // A plate with a rod standing on it thins to a kept surface and a kept curve.
        string shape = TestData.WriteVolume("plate-rod.vol", 12, 12, 14, (x, y, z) =>
            (z >= 1 && z <= 3 && x >= 1 && x <= 10 && y >= 1 && y <= 10) || (x >= 5 && x <= 6 && y >= 5 && y <= 6 && z >= 4 && z <= 12));
        // The plate is 10 x 10 x 3 voxels at z 1..3, and a 2 x 2 rod rises from it through z
        // 4..12.
        GLWindow* view = Thinned(shape);
        OcTree* tree = TestData.Tree(view);
        int faces = TestData.Live(tree, 2), curve = BareEdges(tree);
        Assert.True(faces > 0 && curve > 0);
        Module1.ApplyTreeStepSix(view);
        Module1.ApplyTreeStepSeven(view);
        Assert.Equal(faces, TestData.Live(tree, 2));
        Assert.Equal(curve, BareEdges(tree));

        // Without the kept marks, step six prunes the curve and step seven the surface.
        Module1.ApplyTreeStepNine(view);
        Module1.ApplyTreeStepSix(view);
        Assert.Equal(faces, TestData.Live(tree, 2));
        Assert.Equal(0, BareEdges(tree));
        Module1.ApplyTreeStepSeven(view);
        Assert.Equal(0, TestData.Live(tree, 2));
    }

    [Fact]
    public void DepthSpanPutsTheTreeUnderANewRoot()
    {
        GLWindow* view = TestData.ViewOf(TestData.Block);
        OcTree* tree = TestData.Tree(view);
        // The old root pointer is read before the span, so that it can be found again at byte 2 of
        // the new root afterwards.
        uint root = *(uint*)((byte*)tree + 4);
        Module1.ApplyTreeDepthSpan(view);
        // After the span the depth int at byte 8 is 3, while the live cube and vertex counts stay
        // at 27 and 64.
        Assert.Equal(3, *(int*)((byte*)tree + 8));
        Assert.Equal(root, *(uint*)(*(uint*)((byte*)tree + 4) + 2));
        Assert.Equal(27, TestData.Live(tree, 3));
        Assert.Equal(64, TestData.Live(tree, 0));
    }
}
