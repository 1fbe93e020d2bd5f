/*
 * Holds the helpers the test classes share: files in one temporary folder, binary volume files,
 * view blocks opened through the module's own Open volume, and per-dimension readings of the
 * octree. Parallel runs are turned off because the tests share module statics such as dbStop and
 * the event fields, and write the same file paths.
 */
using System;
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Helpers for the tests: files written to a temporary folder, and trees loaded through the
// program's own Open volume.
internal static unsafe class TestData
{
    /// <summary>
    /// The same name always gives the same path, so a later write replaces an earlier file.
    /// </summary>
    internal static string Temp(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "program-tests");
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, name);
    }

    internal static sbyte* C(string s)
    {
        return Crt.str(s);
    }

    /// <summary>
    /// The file holds the seven characters "VOLUME\n", then nx, ny and nz as 32-bit little-endian
    /// ints, then one byte per voxel, 1 for full and 0 for empty. z varies fastest: in a 4 x 4 x 22
    /// grid, voxel (1, 2, 3) is byte (1·4 + 2)·22 + 3 = 135.
    /// </summary>
    internal static string WriteVolume(string name, int nx, int ny, int nz, Func<int, int, int, bool> full)
    {
        byte[] data = new byte[nx * ny * nz];
        for (int x = 0; x < nx; x++)
            for (int y = 0; y < ny; y++)
                for (int z = 0; z < nz; z++)
                    data[(x * ny + y) * nz + z] = (byte)(full(x, y, z) ? 1 : 0);
        string path = Temp(name);
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write("VOLUME\n".ToCharArray());
            w.Write(nx); w.Write(ny); w.Write(nz);
            w.Write(data);
        }
        return path;
    }

    /// <summary>A 3D view block with the tree of a volume loaded through Open volume.</summary>
    internal static GLWindow* ViewOf(string volume)
    {
        // A zeroed 264-byte block serves as the view, so every field not set by opening the volume
        // starts at zero.
        GLWindow* view = (GLWindow*)Crt.zalloc(264);
        Module1.OpenVolumeFile(view, C(volume));
        return view;
    }

    internal static OcTree* Tree(GLWindow* view)
    {
        // The tree pointer is stored as a 32-bit value at byte 152 of the view.
        return (OcTree*)*(uint*)((byte*)view + 152);
    }

    internal static int Live(OcTree* tree, int dim)
    {
        return Module1.ListElements(tree).Count(e => e.dim == dim && !Module1.IsDropped(*e.p));
    }

    internal static int Kept(OcTree* tree, int dim)
    {
        return Module1.ListElements(tree).Count(e => e.dim == dim && !Module1.IsDropped(*e.p) && Module1.IsKept(*e.p));
    }

    internal static int Counter(OcTree* tree, int dim)
    {
        // The four per-dimension counters are consecutive ints at bytes 76, 80, 84 and 88 of the
        // tree.
        return *(int*)((byte*)tree + 76 + 4 * dim);
    }

    // A 16 x 16 plate 3 voxels thick, and a rod 2 x 2 x 20.
    internal static string Slab = WriteVolume("slab.vol", 18, 18, 5, (x, y, z) => x >= 1 && x <= 16 && y >= 1 && y <= 16 && z >= 1 && z <= 3);
    internal static string Rod = WriteVolume("rod.vol", 4, 4, 22, (x, y, z) => x >= 1 && x <= 2 && y >= 1 && y <= 2 && z >= 1 && z <= 20);
    /// <summary>
    /// Full voxels at 0..2 on each axis make a 3 x 3 x 3 cube touching three faces of the 4 x 4 x 4
    /// grid.
    /// </summary>
    internal static string Block = WriteVolume("block.vol", 4, 4, 4, (x, y, z) => x < 3 && y < 3 && z < 3);
}
