/* Stand-in for Windows' COM runtime (ole32.dll), which Mono calls when the export creates the bridge-rating system's
   application object (frmMain.ExportToBELNETECWare). No COM server is registered here, but Debian's Mono aborts the
   whole process when a COM creation fails, so CoCreateInstance hands back one bare object that answers no interface:
   the program's cast of it fails, as a missing server's creation would, and the export takes its .NET path.
   Stubs.csproj builds it as libole32.so beside Stubs.dll; LD_LIBRARY_PATH names that folder. */

typedef struct Unknown Unknown;

typedef struct
{
    int (*QueryInterface)(Unknown *self, const void *iid, void **obj);
    unsigned (*AddRef)(Unknown *self);
    unsigned (*Release)(Unknown *self);
} UnknownVtbl;

struct Unknown
{
    const UnknownVtbl *vtbl;
};

static int QueryInterface(Unknown *self, const void *iid, void **obj)
{
    *obj = 0;
    return (int)0x80004002; /* E_NOINTERFACE */
}

static unsigned AddRef(Unknown *self) { return 1; }

static unsigned Release(Unknown *self) { return 1; }

static const UnknownVtbl vtbl = { QueryInterface, AddRef, Release };
static Unknown bare = { &vtbl };

int CoCreateInstance(const void *clsid, void *outer, unsigned context, const void *iid, void **obj)
{
    *obj = &bare;
    return 0;
}
