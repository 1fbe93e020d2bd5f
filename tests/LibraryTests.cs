/*
 * Writes small PLY files in ASCII and in both binary byte orders, then reads them back through
 * Module's reader. It checks the header, the comments, the object info, a float and a double
 * property, and a face list. It also drives the int queue across many pushes and pops, and checks
 * that Scale works component by component.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// Module's library: the PLY reader and the containers the skeleton code rests on.
public unsafe class LibraryTests
{
    static byte[] Binary(bool bigEndian, Action<BinaryWriter, Func<byte[], byte[]>> body)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        // o reverses each value's bytes when the wanted order differs from this machine's, so the
        // output has the requested order on either kind of host.
        body(w, b => { if (bigEndian == BitConverter.IsLittleEndian) Array.Reverse(b); return b; });
        return ms.ToArray();
    }

    static string WritePly(string name, string format, byte[] data)
    {
        // The uchar flag between x and y has to be skipped, and y is stored as a double but
        // requested as a float.
        string header = "ply\nformat " + format + " 1.0\ncomment made by a test\ncomment second\nobj_info grid 2\n" +
            "element vertex 2\nproperty float x\nproperty uchar flag\nproperty double y\n" +
            "element face 1\nproperty list uchar int vertex_indices\nend_header\n";
        string path = TestData.Temp(name);
        File.WriteAllBytes(path, Encoding.ASCII.GetBytes(header).Concat(data).ToArray());
        return path;
    }

    static void CheckPly(string path, int fileType)
    {
        PlyFile* ply = Module.ply_open_for_reading(TestData.C(path));
        float version; int type, n;
        Module.get_info_ply(ply, &version, &type);
        Assert.Equal(fileType, type);
        Assert.Equal(1f, version);
        sbyte** comments = Module.get_comments_ply(ply, &n);
        Assert.Equal(2, n);
        Assert.Equal("made by a test", new string((sbyte*)*(int*)comments));
        Assert.Equal("second", new string((sbyte*)((int*)comments)[1]));
        sbyte** info = Module.get_obj_info_ply(ply, &n);
        Assert.Equal("grid 2", new string((sbyte*)*(int*)info));

        byte* want = stackalloc byte[32];
        int* vertex = stackalloc int[3];
        Assert.Equal(2, Module.ply_get_element_description(ply, TestData.C("vertex")));
        foreach (var (prop, offset) in new[] { ("x", 0), ("y", 4) })
        {
            *(int*)want = (int)TestData.C(prop); *(int*)(want + 8) = 7; *(int*)(want + 12) = offset;
            Assert.True(Module.ply_get_property(ply, TestData.C("vertex"), want));
        }
        Module.ply_get_element(ply, vertex);
        // These come from the first row, 1.5 9 -2; the flag 9 is skipped.
        Assert.Equal(new[] { 1.5f, -2f }, new[] { ((float*)vertex)[0], ((float*)vertex)[1] });
        Module.ply_get_element(ply, vertex);
        Assert.Equal(new[] { 3f, 4.25f }, new[] { ((float*)vertex)[0], ((float*)vertex)[1] });

        Assert.Equal(1, Module.ply_get_element_description(ply, TestData.C("face")));
        *(int*)want = (int)TestData.C("vertex_indices"); *(int*)(want + 8) = 3; *(int*)(want + 12) = 4;
        *(int*)(want + 24) = 3; *(int*)(want + 28) = 0;
        Assert.True(Module.ply_get_property(ply, TestData.C("face"), want));
        int* face = stackalloc int[2];
        Module.ply_get_element(ply, face);
        Assert.Equal(3, face[0]);
        // Index 7 is returned as written, even though the file has only two vertices.
        Assert.Equal(new[] { 0, 1, 7 }, new[] { ((int*)face[1])[0], ((int*)face[1])[1], ((int*)face[1])[2] });
        Module.ply_close(ply);
    }

    [Fact]
    public void PlyFilesAreReadInAsciiAndBothByteOrders()
    {
        // File types are 1 for ASCII, 2 for big-endian and 3 for little-endian, as the asserts
        // expect.
        CheckPly(WritePly("a.ply", "ascii", Encoding.ASCII.GetBytes("1.5 9 -2\n3 0 4.25\n3 0 1 7\n")), 1);
        foreach (bool big in new[] { true, false })
        {
            byte[] data = Binary(big, (w, o) =>
            {
                w.Write(o(BitConverter.GetBytes(1.5f))); w.Write((byte)9); w.Write(o(BitConverter.GetBytes(-2.0)));
                w.Write(o(BitConverter.GetBytes(3f))); w.Write((byte)0); w.Write(o(BitConverter.GetBytes(4.25)));
                w.Write((byte)3);
                foreach (int i in new[] { 0, 1, 7 }) w.Write(o(BitConverter.GetBytes(i)));
            });
            CheckPly(WritePly("b.ply", big ? "binary_big_endian" : "binary_little_endian", data), big ? 2 : 3);
        }
        File.WriteAllText(TestData.Temp("not.ply"), "plyx\nformat ascii 1.0\nend_header\n");
        // A first line other than "ply" is refused with null.
        Assert.True(Module.ply_open_for_reading(TestData.C(TestData.Temp("not.ply"))) == null);
    }

    [Fact]
    public void QueueKeepsItsOrderAcrossBlocksAndMapGrowth()
    {
        std.queue_int* q = Module.Construct((std.queue_int*)Crt.zalloc(20));
        int next = 0, expect = 0;
        for (int round = 0; round < 50; round++)
        {
            for (int n = 0; n < 7; n++) { int v = next++; Module.PushBack(q, &v); }
            // Seven go in and five come out per round, so after 50 rounds 100 remain, and they
            // must still come out in order.
            for (int n = 0; n < 5; n++) { Assert.Equal(expect++, *Module.Front(q)); Module.PopFront(q); }
        }
        while (!Module.IsEmpty(q)) { Assert.Equal(expect++, *Module.Front(q)); Module.PopFront(q); }
        Assert.Equal(next, expect);
        Module.Destroy((std.deque_int*)q);
    }

    [Fact]
    public void ScaleByAVectorScalesEachComponentByItsOwn()
    {
        float* vec = stackalloc float[] { 1f, 2f, 3f };
        float* ratio = stackalloc float[] { 2f, 3f, 4f };
        Module.Scale(vec, ratio);
        Assert.Equal(new[] { 2f, 6f, 12f }, new[] { vec[0], vec[1], vec[2] });
    }
}
