// Stand-in for the parts of the MSVC C runtime and the C++/CLI support library that the program
// links: memory, files and the module start-up helpers.
// Every layout of the program keeps pointers in 4-byte slots, so all native memory it uses comes
// from one arena mapped below 2 GB, and a FILE* is kept in an arena block so that the handle the
// program stores fits a slot too. Files are read and written by glibc.
using System;
using System.Runtime.InteropServices;

internal static unsafe class Crt
{
	[DllImport("libc", EntryPoint = "mmap")] static extern void* sys_mmap(void* addr, nuint len, int prot, int flags, int fd, nint off);
	[DllImport("libc", EntryPoint = "fopen")] static extern nint sys_fopen(sbyte* name, sbyte* mode);
	[DllImport("libc", EntryPoint = "fclose")] static extern int sys_fclose(nint f);
	[DllImport("libc", EntryPoint = "fread")] static extern nuint sys_fread(void* p, nuint size, nuint n, nint f);
	[DllImport("libc", EntryPoint = "fwrite")] static extern nuint sys_fwrite(void* p, nuint size, nuint n, nint f);
	[DllImport("libc", EntryPoint = "fgets")] static extern sbyte* sys_fgets(sbyte* s, int n, nint f);
	[DllImport("libc", EntryPoint = "fgetc")] static extern int sys_fgetc(nint f);
	[DllImport("libc", EntryPoint = "fputc")] static extern int sys_fputc(int c, nint f);
	[DllImport("libc", EntryPoint = "ungetc")] static extern int sys_ungetc(int c, nint f);
	[DllImport("libc", EntryPoint = "fseek")] static extern int sys_fseek(nint f, nint off, int origin);
	[DllImport("libc", EntryPoint = "ftell")] static extern nint sys_ftell(nint f);
	[DllImport("libc", EntryPoint = "fflush")] static extern int sys_fflush(nint f);
	[DllImport("libc", EntryPoint = "setvbuf")] static extern int sys_setvbuf(nint f, sbyte* buf, int mode, nuint size);

	const long ArenaBase = 0x10000000, ArenaSize = 0x60000000;
	static byte* top, end;
	// Free blocks by size class, linked through their first 4 bytes.
	static readonly uint[] freeList = new uint[64];
	static readonly object gate = new object();

	static void MapArena()
	{
		// 3 = PROT_READ | PROT_WRITE; 0x100000 | 0x4000 | 0x20 | 0x02 = MAP_FIXED_NOREPLACE |
		// MAP_NORESERVE | MAP_ANONYMOUS | MAP_PRIVATE (the same values on x86-64 and arm64).
		void* p = sys_mmap((void*)ArenaBase, (nuint)ArenaSize, 3, 0x100000 | 0x4000 | 0x20 | 0x02, -1, 0);
		if (p != (void*)ArenaBase) {
			throw new OutOfMemoryException("cannot map the low arena");
		}
		top = (byte*)p;
		end = top + ArenaSize;
	}

	// Blocks carry an 8-byte header with their size class; class c holds 16 << (c / 2) bytes, or
	// 24 << (c / 2) for odd c, so no block wastes more than a third.
	static int ClassOf(nuint n)
	{
		int c = 0;
		while (ClassSize(c) < n) {
			c++;
		}
		return c;
	}

	static nuint ClassSize(int c) => (nuint)((c & 1) == 0 ? 16L << (c / 2) : 24L << (c / 2));

	internal static void* malloc(nuint n)
	{
		lock (gate) {
			if (top == null) {
				MapArena();
			}
			int c = ClassOf(n);
			byte* b;
			if (freeList[c] != 0) {
				b = (byte*)freeList[c];
				freeList[c] = *(uint*)(b + 8);
			} else {
				nuint size = ClassSize(c) + 8;
				if ((nuint)(end - top) < size) {
					return null;
				}
				b = top;
				top += size;
			}
			*(int*)b = c;
			return b + 8;
		}
	}

	internal static void free(void* p)
	{
		if (p == null) {
			return;
		}
		lock (gate) {
			byte* b = (byte*)p - 8;
			int c = *(int*)b;
			*(uint*)(b + 8) = freeList[c];
			freeList[c] = (uint)b;
		}
	}

	internal static void* realloc(void* p, nuint n)
	{
		if (p == null) {
			return malloc(n);
		}
		nuint old = ClassSize(*(int*)((byte*)p - 8));
		if (n <= old) {
			return p;
		}
		void* q = malloc(n);
		if (q != null) {
			Buffer.MemoryCopy(p, q, (long)n, (long)old);
			free(p);
		}
		return q;
	}

	internal static void* zalloc(nuint n)
	{
		void* p = malloc(n);
		if (p != null) {
			new Span<byte>(p, (int)n).Clear();
		}
		return p;
	}

	internal static sbyte* strdup(sbyte* s)
	{
		int n = 0;
		while (s[n] != 0) {
			n++;
		}
		sbyte* d = (sbyte*)malloc((nuint)n + 1);
		Buffer.MemoryCopy(s, d, n + 1, n + 1);
		return d;
	}

	/// <summary>A C string in the arena, for text handed to native code that keeps it.</summary>
	internal static sbyte* str(string s)
	{
		byte[] b = System.Text.Encoding.UTF8.GetBytes(s + "\0");
		sbyte* d = (sbyte*)malloc((nuint)b.Length);
		Marshal.Copy(b, 0, (nint)d, b.Length);
		return d;
	}

	// A FILE* lives in an 8-byte arena block; the block's address is the program's handle.
	static nint F(_iobuf* h) => *(nint*)h;

	internal static _iobuf* fopen(sbyte* name, sbyte* mode)
	{
		nint f = sys_fopen(name, mode);
		if (f == 0) {
			return null;
		}
		nint* h = (nint*)malloc(8);
		*h = f;
		return (_iobuf*)h;
	}

	/// <summary>std::_Fiopen: openmode bits in, 1, out 2, ate 4, app 8, trunc 16, binary 32.</summary>
	internal static _iobuf* OpenFile(sbyte* name, int mode, int prot)
	{
		string m = (mode & ~(4 | 32)) switch {
			1 => "r", 2 or 18 => "w", 10 or 8 => "a", 3 => "r+", 19 => "w+", 11 or 9 => "a+", _ => null
		};
		if (m == null) {
			return null;
		}
		sbyte* ms = (sbyte*)Marshal.StringToHGlobalAnsi(m + ((mode & 32) != 0 ? "b" : ""));
		_iobuf* h = fopen(name, ms);
		Marshal.FreeHGlobal((nint)ms);
		if (h != null && (mode & 4) != 0 && sys_fseek(F(h), 0, 2) != 0) {
			fclose(h);
			return null;
		}
		return h;
	}

	internal static int fclose(_iobuf* h)
	{
		int r = sys_fclose(F(h));
		free(h);
		return r;
	}

	internal static uint fread(void* p, uint size, uint n, _iobuf* h) => (uint)sys_fread(p, size, n, F(h));
	internal static uint fwrite(void* p, uint size, uint n, _iobuf* h) => (uint)sys_fwrite(p, size, n, F(h));
	internal static sbyte* fgets(sbyte* s, int n, _iobuf* h) => sys_fgets(s, n, F(h));
	internal static int fgetc(_iobuf* h) => sys_fgetc(F(h));
	internal static int fputc(int c, _iobuf* h) => sys_fputc(c, F(h));
	internal static int ungetc(int c, _iobuf* h) => sys_ungetc(c, F(h));
	internal static int fseek(_iobuf* h, int off, int origin) => sys_fseek(F(h), off, origin);
	internal static int ftell(_iobuf* h) => (int)sys_ftell(F(h));
	internal static int fflush(_iobuf* h) => sys_fflush(h == null ? 0 : F(h));
	internal static int fgetpos(_iobuf* h, long* pos) { *pos = sys_ftell(F(h)); return *pos < 0 ? -1 : 0; }
	internal static int fsetpos(_iobuf* h, long* pos) => sys_fseek(F(h), (nint)(*pos), 0);

	/// <summary>MSVC's buffering modes (_IOFBF 0, _IOLBF 64, _IONBF 4) become glibc's (0, 1, 2).</summary>
	internal static int setvbuf(_iobuf* h, sbyte* buf, int mode, uint size) =>
		sys_setvbuf(F(h), buf, mode == 4 ? 2 : mode == 64 ? 1 : mode, size);

	// The C++/CLI support library: pointers are kept as they are, errors become exceptions.
	internal static void* _encode_pointer(void* p) => p;
	internal static void* _decode_pointer(void* p) => p;
	internal static void* _encoded_null() => null;
	internal static void ReportFatalError(string message, Exception inner) => throw new Exception(message, inner);
	internal static void ReportMessage(string message) => throw new InvalidOperationException(message);
	internal static void ChainException(Exception first, Exception second) => throw new AggregateException(first, second);
	internal static void RegisterUnloadHandler(EventHandler handler) => AppDomain.CurrentDomain.ProcessExit += handler;
	internal static void _cexit() => sys_fflush(0);
	internal static void AbortProcess() => Environment.FailFast("abort");
}
