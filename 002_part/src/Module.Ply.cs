using System;

internal partial class Module
{
    public static unsafe void ascii_get_element(PlyFile* plyfile, sbyte* elem_ptr) { throw new NotImplementedException("issue 6"); }
    public static unsafe void binary_get_element(PlyFile* plyfile, sbyte* elem_ptr) { throw new NotImplementedException("issue 6"); }
    public static unsafe void append_comment_ply(PlyFile* plyfile, sbyte* comment) { throw new NotImplementedException("issue 6"); }
    public static unsafe void append_obj_info_ply(PlyFile* plyfile, sbyte* obj_info) { throw new NotImplementedException("issue 6"); }
}
