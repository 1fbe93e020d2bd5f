using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// Reading PLY files. PlyFile: +0 the file, +4 its type (1 ascii, 2 binary big endian, 3 binary
// little endian), +8 the version, +12 the element count, +16 the elements, +20/+24 the comments,
// +28/+32 the obj_info lines, +36 the element being read, +40 other elements (none).
// An element: +0 name, +4 count, +8 property count, +12 properties, +16 one byte per property
// that says whether it is stored. A property: +0 name, +4 its type in the file, +8 the type it is
// stored as, +12 where it is stored, +16 whether it is a list, +20 the file type of the list's
// count, +24 the type the count is stored as, +28 where the count is stored.
// Types: 1 char, 2 short, 3 int, 4 uchar, 5 ushort, 6 uint, 7 float, 8 double.
// All pointers are 4-byte slots.
internal partial class Module
{
    static readonly string[][] PlyTypeNames = {
        null, new string[] { "char", "int8" }, new string[] { "short", "int16" }, new string[] { "int", "int32" }, new string[] { "uchar", "uint8" },
        new string[] { "ushort", "uint16" }, new string[] { "uint", "uint32" }, new string[] { "float", "float32" }, new string[] { "double", "float64" } };
    static readonly int[] PlyTypeSizes = { 0, 1, 2, 4, 1, 2, 4, 4, 8 };

    static int PlyType(string name)
    {
        for (int t = 1; t < PlyTypeNames.Length; t++)
        {
            if (Array.IndexOf(PlyTypeNames[t], name) >= 0)
            {
                return t;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads one line into a buffer that grows as needed; null at the end of the file.
    /// </summary>
    static unsafe sbyte* ReadPlyLine(_iobuf* fp, ref sbyte* buffer, ref int capacity)
    {
        int length = 0;
        int c;
        while ((c = fgetc(fp)) != -1 && c != '\n')
        {
            if (length + 1 >= capacity)
            {
                capacity *= 2;
                buffer = (sbyte*)realloc(buffer, (uint)capacity);
            }
            buffer[length++] = (sbyte)c;
        }
        if (length > 0 && buffer[length - 1] == '\r')
        {
            length--;
        }
        buffer[length] = 0;
        return c == -1 && length == 0 ? null : buffer;
    }

    /// <summary>
    /// Cuts a line into its words in place.
    /// </summary>
    static unsafe List<IntPtr> PlyWords(sbyte* line)
    {
        List<IntPtr> words = new List<IntPtr>();
        while (*line != 0)
        {
            while (*line == ' ' || *line == '\t')
            {
                *line++ = 0;
            }
            if (*line != 0)
            {
                words.Add((IntPtr)line);
            }
            while (*line != 0 && *line != ' ' && *line != '\t')
            {
                line++;
            }
        }
        return words;
    }

    static unsafe int* PlyElements(PlyFile* plyfile)
    {
        return (int*)*(int*)((nint)plyfile + 16);
    }

    /// <summary>
    /// Opens a PLY file and reads its header; null when the file is missing or the header is not
    /// one.
    /// </summary>
    public static unsafe PlyFile* ply_open_for_reading(sbyte* filename)
    {
        sbyte* mode = stackalloc sbyte[] { (sbyte)'r', (sbyte)'b', 0 };
        _iobuf* fp = fopen(filename, mode);
        if (fp == null)
        {
            return null;
        }
        PlyFile* plyfile = (PlyFile*)malloc(44u);
        for (int n = 0; n < 44; n += 4)
        {
            *(int*)((nint)plyfile + n) = 0;
        }
        *(int*)plyfile = (int)fp;
        int capacity = 256;
        sbyte* line = (sbyte*)malloc((uint)capacity);
        bool ok = ReadPlyLine(fp, ref line, ref capacity) != null && new string(line) == "ply";
        while (ok)
        {
            if (ReadPlyLine(fp, ref line, ref capacity) == null)
            {
                ok = false;
                break;
            }
            string text = new string(line);
            List<IntPtr> words = PlyWords(line);
            string key = words.Count > 0 ? new string((sbyte*)words[0]) : "";
            if (key == "end_header")
            {
                break;
            }
            if (key == "comment" || key == "obj_info")
            {
                sbyte* original = (sbyte*)Marshal.StringToHGlobalAnsi(text);
                if (key == "comment")
                {
                    add_comment(plyfile, original);
                }
                else
                {
                    add_obj_info(plyfile, original);
                }
                Marshal.FreeHGlobal((IntPtr)original);
            }
            else if (key == "format" && words.Count == 3)
            {
                string format = new string((sbyte*)words[1]);
                int type = format == "ascii" ? 1 : format == "binary_big_endian" ? 2 : format == "binary_little_endian" ? 3 : 0;
                *(int*)((nint)plyfile + 4) = type;
                *(float*)((nint)plyfile + 8) = (float)atof((sbyte*)words[2]);
                ok = type != 0;
            }
            else if (key == "element" && words.Count == 3)
            {
                int count = *(int*)((nint)plyfile + 12);
                *(int*)((nint)plyfile + 16) = (int)realloc(PlyElements(plyfile), (uint)(4 * (count + 1)));
                byte* elem = (byte*)malloc(20u);
                *(int*)elem = (int)strdup((sbyte*)words[1]);
                *(int*)(elem + 4) = atoi((sbyte*)words[2]);
                *(int*)(elem + 8) = 0;
                *(int*)(elem + 12) = 0;
                *(int*)(elem + 16) = 0;
                PlyElements(plyfile)[count] = (int)elem;
                *(int*)((nint)plyfile + 12) = count + 1;
            }
            else if (key == "property" && *(int*)((nint)plyfile + 12) > 0 && (words.Count == 3 || words.Count == 5))
            {
                byte* elem = (byte*)PlyElements(plyfile)[*(int*)((nint)plyfile + 12) - 1];
                bool list = words.Count == 5;
                byte* prop = (byte*)malloc(32u);
                *(int*)prop = (int)strdup((sbyte*)words[words.Count - 1]);
                *(int*)(prop + 4) = PlyType(new string((sbyte*)words[list ? 3 : 1]));
                *(int*)(prop + 16) = list ? 1 : 0;
                *(int*)(prop + 20) = list ? PlyType(new string((sbyte*)words[2])) : 0;
                ok = *(int*)(prop + 4) != 0 && (!list || *(int*)(prop + 20) != 0 && new string((sbyte*)words[1]) == "list");
                int nprops = *(int*)(elem + 8);
                *(int*)(elem + 12) = (int)realloc((void*)*(int*)(elem + 12), (uint)(4 * (nprops + 1)));
                *(int*)(elem + 16) = (int)realloc((void*)*(int*)(elem + 16), (uint)(nprops + 1));
                ((int*)*(int*)(elem + 12))[nprops] = (int)prop;
                ((byte*)*(int*)(elem + 16))[nprops] = 0;
                *(int*)(elem + 8) = nprops + 1;
            }
            else
            {
                ok = false;
            }
        }
        free(line);
        if (!ok || *(int*)((nint)plyfile + 4) == 0)
        {
            ply_close(plyfile);
            return null;
        }
        return plyfile;
    }

    static unsafe byte* FindPlyElement(PlyFile* plyfile, sbyte* name)
    {
        for (int n = 0; n < *(int*)((nint)plyfile + 12); n++)
        {
            byte* elem = (byte*)PlyElements(plyfile)[n];
            if (equal_strings((sbyte*)*(int*)elem, name) != 0)
            {
                return elem;
            }
        }
        return null;
    }

    /// <summary>
    /// Makes name the element ply_get_element reads and returns how many there are, or -1.
    /// </summary>
    public static unsafe int ply_get_element_description(PlyFile* plyfile, sbyte* name)
    {
        byte* elem = FindPlyElement(plyfile, name);
        *(int*)((nint)plyfile + 36) = (int)elem;
        return elem == null ? -1 : *(int*)(elem + 4);
    }

    /// <summary>
    /// Asks for a property of an element to be stored as the given description says (its name,
    /// stored type and offset, and for a list the count's stored type and offset). Returns
    /// whether the element has it.
    /// </summary>
    public static unsafe bool ply_get_property(PlyFile* plyfile, sbyte* elem_name, byte* wanted)
    {
        byte* elem = FindPlyElement(plyfile, elem_name);
        for (int n = 0; elem != null && n < *(int*)(elem + 8); n++)
        {
            byte* prop = (byte*)((int*)*(int*)(elem + 12))[n];
            if (equal_strings((sbyte*)*(int*)prop, (sbyte*)*(int*)wanted) != 0)
            {
                *(int*)(prop + 8) = *(int*)(wanted + 8);
                *(int*)(prop + 12) = *(int*)(wanted + 12);
                *(int*)(prop + 24) = *(int*)(wanted + 24);
                *(int*)(prop + 28) = *(int*)(wanted + 28);
                ((byte*)*(int*)(elem + 16))[n] = 1;
                return true;
            }
        }
        return false;
    }

    static unsafe void StorePlyItem(byte* dest, int type, double value)
    {
        switch (type)
        {
            case 1:
                *(sbyte*)dest = (sbyte)value;
                break;
            case 2:
                *(short*)dest = (short)value;
                break;
            case 3:
                *(int*)dest = (int)value;
                break;
            case 4:
                *dest = (byte)value;
                break;
            case 5:
                *(ushort*)dest = (ushort)value;
                break;
            case 6:
                *(uint*)dest = (uint)value;
                break;
            case 7:
                *(float*)dest = (float)value;
                break;
            default:
                *(double*)dest = value;
                break;
        }
    }

    /// <summary>
    /// The next value of a file type: in an ASCII file the next of the line's words (0 past the
    /// last), in a binary file the next item in the file's byte order.
    /// </summary>
    static unsafe double NextPlyValue(PlyFile* plyfile, int type, List<IntPtr> words, ref int word)
    {
        if (*(int*)((nint)plyfile + 4) == 1)
        {
            if (word >= words.Count)
            {
                return 0;
            }
            sbyte* text = (sbyte*)words[word++];
            return type == 7 || type == 8 ? atof(text) : type == 6 ? strtoul(text, null, 10) : atoi(text);
        }
        byte* b = stackalloc byte[8];
        int size = PlyTypeSizes[type];
        bool swap = (*(int*)((nint)plyfile + 4) == 2) == BitConverter.IsLittleEndian;
        *(long*)b = 0;
        fread(b, (uint)size, 1u, (_iobuf*)*(int*)plyfile);
        for (int n = 0; swap && n < size / 2; n++)
        {
            byte t = b[n];
            b[n] = b[size - 1 - n];
            b[size - 1 - n] = t;
        }
        switch (type)
        {
            case 1:
                return *(sbyte*)b;
            case 2:
                return *(short*)b;
            case 3:
                return *(int*)b;
            case 4:
                return *b;
            case 5:
                return *(ushort*)b;
            case 6:
                return *(uint*)b;
            case 7:
                return *(float*)b;
            default:
                return *(double*)b;
        }
    }

    /// <summary>
    /// Reads the properties of the current element into elem_ptr as each property asks: a value,
    /// or a list's count and a new array of its items.
    /// </summary>
    static unsafe void ReadPlyProperties(PlyFile* plyfile, sbyte* elem_ptr, List<IntPtr> words)
    {
        byte* elem = (byte*)*(int*)((nint)plyfile + 36);
        int word = 0;
        for (int n = 0; n < *(int*)(elem + 8); n++)
        {
            byte* prop = (byte*)((int*)*(int*)(elem + 12))[n];
            bool store = ((byte*)*(int*)(elem + 16))[n] != 0;
            if (*(int*)(prop + 16) != 0)
            {
                int count = (int)NextPlyValue(plyfile, *(int*)(prop + 20), words, ref word);
                int size = PlyTypeSizes[*(int*)(prop + 8)];
                byte* items = store && count > 0 ? (byte*)malloc((uint)(count * size)) : null;
                if (store)
                {
                    StorePlyItem((byte*)elem_ptr + *(int*)(prop + 28), *(int*)(prop + 24), count);
                    *(int*)(elem_ptr + *(int*)(prop + 12)) = (int)items;
                }
                for (int k = 0; k < count; k++)
                {
                    double value = NextPlyValue(plyfile, *(int*)(prop + 4), words, ref word);
                    if (store)
                    {
                        StorePlyItem(items + k * size, *(int*)(prop + 8), value);
                    }
                }
            }
            else
            {
                double value = NextPlyValue(plyfile, *(int*)(prop + 4), words, ref word);
                if (store)
                {
                    StorePlyItem((byte*)elem_ptr + *(int*)(prop + 12), *(int*)(prop + 8), value);
                }
            }
        }
    }

    /// <summary>
    /// Reads the next element of the current kind from an ASCII file: one line of words.
    /// </summary>
    public static unsafe void ascii_get_element(PlyFile* plyfile, sbyte* elem_ptr)
    {
        int capacity = 256;
        sbyte* line = (sbyte*)malloc((uint)capacity);
        List<IntPtr> words = ReadPlyLine((_iobuf*)*(int*)plyfile, ref line, ref capacity) != null ? PlyWords(line) : new List<IntPtr>();
        ReadPlyProperties(plyfile, elem_ptr, words);
        free(line);
    }

    /// <summary>
    /// Reads the next element of the current kind from a binary file in its byte order.
    /// </summary>
    public static unsafe void binary_get_element(PlyFile* plyfile, sbyte* elem_ptr)
    {
        ReadPlyProperties(plyfile, elem_ptr, null);
    }

    static unsafe void AppendPlyText(PlyFile* plyfile, int countOffset, sbyte* text)
    {
        int count = *(int*)((nint)plyfile + countOffset);
        int* array = (int*)realloc((void*)*(int*)((nint)plyfile + countOffset + 4), (uint)(4 * (count + 1)));
        array[count] = (int)strdup(text);
        *(int*)((nint)plyfile + countOffset + 4) = (int)array;
        *(int*)((nint)plyfile + countOffset) = count + 1;
    }

    public static unsafe void append_comment_ply(PlyFile* plyfile, sbyte* comment)
    {
        AppendPlyText(plyfile, 20, comment);
    }

    public static unsafe void append_obj_info_ply(PlyFile* plyfile, sbyte* obj_info)
    {
        AppendPlyText(plyfile, 28, obj_info);
    }
}
