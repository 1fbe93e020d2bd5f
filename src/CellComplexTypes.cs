/*
 * Gives each native type a distinct C# name so that pointers into native memory carry their type,
 * though none declares a field: code reaches the bytes only through pointer casts and byte
 * offsets. Nested structs follow the native nesting, such as a container's iterator or a tree or
 * list's _Node. The std and ShapeNameSpace namespaces follow the native ones, so
 * std.vector_elementptr reads like its native name. Only the few types passed by value get a size;
 * the rest are used only behind pointers.
 */
using System.Runtime.InteropServices;

// Native types of Module and of the C++ library it was built with; a library type is named for
// its template (set_int = set<int>, list_Hit = list<HitRecord::Hit>, _List_nod_Hit its node).
// Each is opaque memory reached through offsets; a size is given only where a value is passed.
internal struct CellComplex { }
internal struct elementU_0d { }
internal struct elementU_1d { }
internal struct elementU_2d { }
internal struct elementU_3d { }
internal struct elementU_speedHd { }
internal struct elementU_speedLd { }
internal struct HitRecord { internal struct Hit { } }
internal struct CBoundingBox { }
internal struct CFileWriter { }
internal struct Vector2D { }
internal struct Vector3D { }
internal struct Vector3 { }
internal struct Point3 { }
internal struct Vector4 { }
internal struct ScreenPoint { }
internal struct ScreenVector { }
internal struct PlyFile { }
internal struct PlyOtherElems { }
internal struct bad_cast { }
internal struct lconv { }
internal struct _s__ThrowInfo { }
/// <summary>
/// Size is the whole byte count copied when this is passed by value. It must match the native
/// struct exactly, or every argument after it is misplaced.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Cvtvec { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Ctypevec { }

namespace ShapeNameSpace {
  /// <summary>
  /// The complex holds one Shape at byte 84, and LoadMesh builds its vertex vector at +4 and its
  /// index vector at +20 in place.
  /// </summary>
  internal struct Shape { }
  internal struct Sphere { }
  /// <summary>
  /// Vertices lie 48 bytes apart in a vector_Vertex, which is the six doubles LoadMesh hands to
  /// ConstructVertex.
  /// </summary>
  internal struct Vertex { }
}

namespace std {
  internal struct element { }
  internal struct codecvt_base { }
  internal struct locale { internal struct facet { } }
  internal struct _Lockit { }
  internal struct _Locinfo { }
  internal struct _Mutex { }
  internal struct _String_base { }
  internal struct _Int_iterator_tag { }
  internal struct _Scalar_ptr_iterator_tag { }
  internal struct _Nonscalar_ptr_iterator_tag { }
  internal struct bidirectional_iterator_tag { }
  internal struct forward_iterator_tag { }
  /// <summary>
  /// A by-value size of 24 bytes; changing it would shift the arguments that follow it.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct fpos { }
  internal struct ctype { }
  internal struct basic_ios { }
  internal struct basic_streambuf { }
  internal struct vector_int { internal struct const_iterator { } }
  internal struct vector_float { internal struct const_iterator { } }
  internal struct allocator_int { }
  internal struct eh { }
  internal struct less_int { }
  internal struct set_int { internal struct iterator { } internal struct const_iterator { } }
  internal struct _Tree_nod_int { internal struct _Node { } }
  internal struct _Tree_ptr_int { }
  internal struct allocator_tree_node { }
  internal struct allocator_tree_nodeptr { }
  internal struct _Tree_val_int { }
  internal struct _Tset_traits_int { }
  internal struct list_Hit {
    /// <summary>
    /// 4 bytes is one 32-bit slot, the width every address takes in these layouts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
  }
  /// <summary>
  /// LibraryTests builds one in 20 zeroed bytes and hands it to the deque_int Destroy when it is
  /// done.
  /// </summary>
  internal struct queue_int { }
  internal struct allocator_Hit { }
  internal struct allocator_Vertex { }
  /// <summary>
  /// In the shown layouts a vector keeps the address of its first element 4 bytes in and its end 8
  /// bytes in, and LoadMesh sets both by hand.
  /// </summary>
  internal struct vector_Vertex { internal struct iterator { } internal struct const_iterator { } }
  internal struct allocator_uint { }
  internal struct vector_uint { internal struct iterator { } internal struct const_iterator { } }
  internal struct deque_int { internal struct iterator { } internal struct const_iterator { } }
  internal struct _List_nod_Hit { internal struct _Node { } }
  internal struct _List_ptr_Hit { }
  internal struct _Vector_val_Vertex { }
  internal struct _Vector_val_uint { }
  internal struct _List_val_Hit { }
  internal struct allocator_list_node { }
  internal struct allocator_list_nodeptr { }
  internal struct _Deque_map_int { }
  internal struct allocator_intptr { }
  internal struct _Deque_val_int { }
  /// <summary>
  /// The complex holds one of these at byte 16, so its first-element address sits at 20, which is
  /// where EditTests reads it.
  /// </summary>
  internal struct vector_elementptr { internal struct iterator { } }
  internal struct basic_ofstream { }
  internal struct allocator_elementptr { }
  internal struct basic_filebuf { }
  internal struct _Vector_val_elementptr { }
  internal struct codecvt { }
  internal struct allocator_vector_vector_uchar { }
  internal struct vector_vector_uchar { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { } }
  internal struct vector_uchar { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { } }
  internal struct allocator_vector_uchar { }
  internal struct allocator_uchar { }
  internal struct allocator_double { }
  internal struct basic_string { internal struct iterator { } }
}
