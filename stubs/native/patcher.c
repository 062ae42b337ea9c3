/* Stand-in for the native engine library's patcher (AngelicaMobile, Patcher_* in CPatcher.cs and
   CPatcherDef.cs): compares the outer data's version with the update server's and fetches the files
   that changed through the C# callbacks. Files and formats: README.md, "Patcher". */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include "native.h"

typedef unsigned short u16; /* the C# side's UTF-16 (LPWStr) */
typedef struct { int v0, v1, v2; } Ver;
typedef struct {
    Ver MiniVer, ResBaseVer;
    const u16 *ResBasePath, *ResPath, *StrTabContent, *PackExt, *Project, *Addr, *ImportantList, *PackDownloadUrl;
} Config;
typedef struct { void *OnFileStart, *OnFileDone, *OnProgressChange, *OnRetError, *OnNetError; } DownloadCallback;

enum { OK, FAIL, CANCEL, RESTART };
enum { STAGE_NONE, STAGE_CHECK_LOCAL, STAGE_CHECK_SERVER, STAGE_UPDATE };
enum { MB_YES_NO = 2, MB_RESULT_YES = 2 };

/* The C# callbacks, registered by Patcher_init_<name>. */
static void (*cb_setTotalProgress)(double);
static void (*cb_setCurrentProgress)(double);
static void (*cb_setStatusText)(const u16 *);
static void (*cb_setErrorText)(const u16 *);
static void (*cb_forEachFile)(const u16 *, void *, void *);
static unsigned char (*cb_downloadFile)(const u16 *, const u16 *, int, void *, DownloadCallback);
static unsigned char (*cb_downloadFileResumable)(const u16 *, const u16 *, const char *, void *, DownloadCallback);
static unsigned char (*cb_checkDiskFreeSpace)(const u16 *, unsigned long long);
static int (*cb_popMessageBox)(const u16 *, int);
static unsigned char (*cb_needConfirmWirelessDownloading)(unsigned char *);
static void (*cb_setConfirmWirelessDownloadingResult)(unsigned char);
static unsigned char (*cb_clearInstalledExpansionPack)(void);
static unsigned char (*cb_copyResBaseFiles)(void);
static u16 *(*cb_transPath)(const u16 *);
static void (*cb_deleteSepAbDir)(void);

#define REGISTER(name) EXPORT void Patcher_init_##name(void *f) { *(void **)&cb_##name = f; }
REGISTER(setTotalProgress) REGISTER(setCurrentProgress) REGISTER(setStatusText) REGISTER(setErrorText)
REGISTER(forEachFile) REGISTER(downloadFile) REGISTER(downloadFileResumable) REGISTER(checkDiskFreeSpace)
REGISTER(popMessageBox) REGISTER(needConfirmWirelessDownloading) REGISTER(setConfirmWirelessDownloadingResult)
REGISTER(clearInstalledExpansionPack) REGISTER(copyResBaseFiles) REGISTER(transPath) REGISTER(deleteSepAbDir)

/* C# cannot call a native function pointer, so it calls these with the pointers it was given. */
EXPORT void Patcher_forEachFile_callCallback(void (*f)(void *, const u16 *), void *user, const u16 *path) { f(user, path); }
EXPORT void Patcher_downloadFile_callOnFileStart(void (*f)(void *, long long), void *param, long long total) { f(param, total); }
EXPORT void Patcher_downloadFile_callOnFileDone(void (*f)(void *), void *param) { f(param); }
EXPORT unsigned char Patcher_downloadFile_callOnProgressChange(unsigned char (*f)(void *, long long), void *param, long long done) { return f(param, done); }
EXPORT void Patcher_downloadFile_callOnRetError(void (*f)(void *, int), void *param, int err) { f(param, err); }
EXPORT void Patcher_downloadFile_callOnNetError(void (*f)(void *, int, int), void *param, int err, int http) { f(param, err, http); }

static Ver s_baseVer, s_local = { -1, 0, 0 }, s_server = { -1, 0, 0 };
static char *s_basePath, *s_resPath, *s_strTab, *s_addr;
static volatile int s_cancel, s_stage;
static long long s_total, s_doneBytes;

static char *to8(const u16 *s)
{
    size_t n = 0;
    while (s && s[n])
        n++;
    char *o = malloc(n * 3 + 1), *p = o;
    for (size_t i = 0; i < n; i++) {
        unsigned c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = c;
        } else if (c < 0x800) {
            *p++ = 0xC0 | c >> 6;
            *p++ = 0x80 | (c & 63);
        } else if (c < 0x10000) {
            *p++ = 0xE0 | c >> 12;
            *p++ = 0x80 | (c >> 6 & 63);
            *p++ = 0x80 | (c & 63);
        } else {
            *p++ = 0xF0 | c >> 18;
            *p++ = 0x80 | (c >> 12 & 63);
            *p++ = 0x80 | (c >> 6 & 63);
            *p++ = 0x80 | (c & 63);
        }
    }
    *p = 0;
    return o;
}

static u16 *to16(const char *s)
{
    u16 *o = malloc((strlen(s) + 1) * sizeof *o), *p = o;
    while (*s) {
        unsigned c = (unsigned char)*s++;
        int k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (k)
            c &= 0x3F >> k;
        while (k-- > 0 && (*s & 0xC0) == 0x80)
            c = c << 6 | (*s++ & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            *p++ = 0xD800 + (c >> 10);
            *p++ = 0xDC00 + (c & 0x3FF);
        } else {
            *p++ = c;
        }
    }
    *p = 0;
    return o;
}

/* The translation of a text from the string table (<s origin="..." translation="..."/>), else the text. */
static char *tr(const char *key)
{
    char pat[256];
    snprintf(pat, sizeof pat, "origin=\"%s\"", key);
    const char *p = s_strTab ? strstr(s_strTab, pat) : NULL;
    if (p) {
        const char *b = p, *e = strchr(p, '>'), *t;
        while (b > s_strTab && *b != '<')
            b--;
        if (e && (t = strstr(b, "translation=\"")) && t < e) {
            t += 13;
            const char *q = strchr(t, '"');
            if (q && q < e)
                return strndup(t, q - t);
        }
    }
    return strdup(key);
}

static void text(int err, const char *key, const char *arg)
{
    void (*cb)(const u16 *) = err ? cb_setErrorText : cb_setStatusText;
    char *t = tr(key), buf[1024];
    snprintf(buf, sizeof buf, "%s%s%s", t, arg ? ": " : "", arg ? arg : "");
    u16 *w = to16(buf);
    if (cb)
        cb(w);
    native_log(err ? 3 : 1, "patcher: %s", buf);
    free(w);
    free(t);
}

static int fail(const char *key, const char *arg)
{
    text(1, key, arg);
    s_stage = STAGE_NONE;
    return s_cancel ? CANCEL : FAIL;
}

static void progress(double total, double cur)
{
    if (cb_setTotalProgress)
        cb_setTotalProgress(total);
    if (cb_setCurrentProgress)
        cb_setCurrentProgress(cur);
}

/* MD5 (RFC 1321) of a file, as lowercase hex; "" when the file cannot be read. */
static void md5_block(unsigned *h, const unsigned char *b)
{
    static const unsigned K[64] = {
        0xd76aa478, 0xe8c7b756, 0x242070db, 0xc1bdceee, 0xf57c0faf, 0x4787c62a, 0xa8304613, 0xfd469501,
        0x698098d8, 0x8b44f7af, 0xffff5bb1, 0x895cd7be, 0x6b901122, 0xfd987193, 0xa679438e, 0x49b40821,
        0xf61e2562, 0xc040b340, 0x265e5a51, 0xe9b6c7aa, 0xd62f105d, 0x02441453, 0xd8a1e681, 0xe7d3fbc8,
        0x21e1cde6, 0xc33707d6, 0xf4d50d87, 0x455a14ed, 0xa9e3e905, 0xfcefa3f8, 0x676f02d9, 0x8d2a4c8a,
        0xfffa3942, 0x8771f681, 0x6d9d6122, 0xfde5380c, 0xa4beea44, 0x4bdecfa9, 0xf6bb4b60, 0xbebfbc70,
        0x289b7ec6, 0xeaa127fa, 0xd4ef3085, 0x04881d05, 0xd9d4d039, 0xe6db99e5, 0x1fa27cf8, 0xc4ac5665,
        0xf4292244, 0x432aff97, 0xab9423a7, 0xfc93a039, 0x655b59c3, 0x8f0ccc92, 0xffeff47d, 0x85845dd1,
        0x6fa87e4f, 0xfe2ce6e0, 0xa3014314, 0x4e0811a1, 0xf7537e82, 0xbd3af235, 0x2ad7d2bb, 0xeb86d391 };
    static const int R[16] = { 7, 12, 17, 22, 5, 9, 14, 20, 4, 11, 16, 23, 6, 10, 15, 21 };
    unsigned m[16], a = h[0], b2 = h[1], c = h[2], d = h[3];
    for (int i = 0; i < 16; i++)
        m[i] = b[i * 4] | b[i * 4 + 1] << 8 | b[i * 4 + 2] << 16 | (unsigned)b[i * 4 + 3] << 24;
    for (int i = 0; i < 64; i++) {
        unsigned f;
        int g;
        if (i < 16) { f = (b2 & c) | (~b2 & d); g = i; }
        else if (i < 32) { f = (d & b2) | (~d & c); g = (5 * i + 1) % 16; }
        else if (i < 48) { f = b2 ^ c ^ d; g = (3 * i + 5) % 16; }
        else { f = c ^ (b2 | ~d); g = (7 * i) % 16; }
        f += a + K[i] + m[g];
        a = d;
        d = c;
        c = b2;
        int s = R[i / 16 * 4 + i % 4];
        b2 += f << s | f >> (32 - s);
    }
    h[0] += a;
    h[1] += b2;
    h[2] += c;
    h[3] += d;
}

static void file_md5(const char *path, char out[33])
{
    unsigned h[4] = { 0x67452301, 0xefcdab89, 0x98badcfe, 0x10325476 };
    unsigned char buf[64 * 1024 + 128];
    unsigned long long len = 0;
    size_t n;
    FILE *f = fopen(path, "rb");
    out[0] = 0;
    if (!f)
        return;
    while ((n = fread(buf, 1, 64 * 1024, f)) == 64 * 1024) {
        for (size_t i = 0; i < n; i += 64)
            md5_block(h, buf + i);
        len += n;
    }
    fclose(f);
    len += n;
    size_t full = n / 64 * 64, rest = n - full;
    for (size_t i = 0; i < full; i += 64)
        md5_block(h, buf + i);
    unsigned char *t = buf + full;
    t[rest++] = 0x80;
    size_t padded = rest <= 56 ? 64 : 128;
    memset(t + rest, 0, padded - rest);
    for (int i = 0; i < 8; i++)
        t[padded - 8 + i] = (unsigned char)(len * 8 >> (8 * i));
    for (size_t i = 0; i < padded; i += 64)
        md5_block(h, t + i);
    for (int i = 0; i < 16; i++)
        sprintf(out + 2 * i, "%02x", h[i / 4] >> (8 * (i % 4)) & 0xff);
}

static void make_dirs(const char *path)
{
    char *p = strdup(path);
    for (char *s = strchr(p + 1, '/'); s; s = strchr(s + 1, '/')) {
        *s = 0;
        mkdir(p, 0755);
        *s = '/';
    }
    free(p);
}

static char *join(const char *a, const char *b)
{
    char *o = malloc(strlen(a) + strlen(b) + 2);
    sprintf(o, "%s%s%s", a, *a && a[strlen(a) - 1] != '/' ? "/" : "", b);
    return o;
}

static Ver parse_ver(const char *s)
{
    Ver v = { -1, 0, 0 };
    if (!s || sscanf(s, "%d.%d.%d", &v.v0, &v.v1, &v.v2) != 3)
        v.v0 = -1;
    return v;
}

static int ver_less(Ver a, Ver b)
{
    return a.v0 != b.v0 ? a.v0 < b.v0 : a.v1 != b.v1 ? a.v1 < b.v1 : a.v2 < b.v2;
}

static int ver_same(Ver a, Ver b) { return a.v0 == b.v0 && a.v1 == b.v1 && a.v2 == b.v2; }

/* patcher/config/game_ver.sw in the outer data: "ver:X.Y.Z" and "base:X.Y.Z" lines. */
static int read_local(Ver *ver, Ver *base)
{
    char *path = join(s_resPath ? s_resPath : "", "patcher/config/game_ver.sw"), line[128];
    FILE *f = fopen(path, "r");
    free(path);
    ver->v0 = base->v0 = -1;
    while (f && fgets(line, sizeof line, f)) {
        if (!strncmp(line, "ver:", 4))
            *ver = parse_ver(line + 4);
        else if (!strncmp(line, "base:", 5))
            *base = parse_ver(line + 5);
    }
    if (f)
        fclose(f);
    return f != NULL;
}

static int write_local(Ver ver, Ver base)
{
    char *path = join(s_resPath, "patcher/config/game_ver.sw");
    make_dirs(path);
    FILE *f = fopen(path, "w");
    free(path);
    if (!f)
        return 0;
    fprintf(f, "ver:%d.%d.%d\nbase:%d.%d.%d\n", ver.v0, ver.v1, ver.v2, base.v0, base.v1, base.v2);
    return fclose(f) == 0;
}

/* The download callbacks that the C# side calls back through the trampolines above. */
static void on_file_start(void *param, long long total) { *(long long *)param = total; }
static void on_file_done(void *param) {}
static unsigned char on_progress(void *param, long long done)
{
    long long total = *(long long *)param;
    progress(s_total > 0 ? (double)(s_doneBytes + done) / s_total : 0, total > 0 ? (double)done / total : 0);
    return !s_cancel;
}
static void on_ret_error(void *param, int err) { native_log(3, "patcher: download error %d", err); }
static void on_net_error(void *param, int err, int http) { native_log(3, "patcher: network error %d (http %d)", err, http); }

/* Downloads <Addr>/<rel> to local (resumable and checked against md5 when md5 is given); a failure
   asks the player whether to retry. */
static int fetch(const char *rel, const char *local, const char *md5)
{
    DownloadCallback cbs = { on_file_start, on_file_done, on_progress, on_ret_error, on_net_error };
    char *url8 = join(s_addr, rel), got[33];
    u16 *url = to16(url8), *path = to16(local);
    int ok = 0;
    make_dirs(local);
    while (!s_cancel && cb_downloadFile) {
        long long size = 0;
        ok = md5 ? cb_downloadFileResumable(url, path, md5, &size, cbs) : cb_downloadFile(url, path, 10000, &size, cbs);
        if (ok && md5) {
            file_md5(local, got);
            ok = !strcmp(got, md5);
        }
        if (ok || s_cancel || !cb_popMessageBox)
            break;
        char *q = tr("failed to download. retry ?");
        u16 *w = to16(q);
        int yes = cb_popMessageBox(w, MB_YES_NO) == MB_RESULT_YES;
        free(w);
        free(q);
        if (!yes)
            break;
    }
    free(url8);
    free(url);
    free(path);
    return ok && !s_cancel;
}

EXPORT void Patcher_init(Config cfg)
{
    free(s_basePath);
    free(s_resPath);
    free(s_strTab);
    free(s_addr);
    s_baseVer = cfg.ResBaseVer;
    s_basePath = to8(cfg.ResBasePath);
    s_resPath = to8(cfg.ResPath);
    s_strTab = to8(cfg.StrTabContent);
    s_addr = to8(cfg.Addr);
    s_local.v0 = s_server.v0 = -1;
    s_cancel = 0;
    s_stage = STAGE_NONE;
    s_total = 0;
}

EXPORT void Patcher_release(void)
{
    free(s_basePath);
    free(s_resPath);
    free(s_strTab);
    free(s_addr);
    s_basePath = s_resPath = s_strTab = s_addr = NULL;
}

EXPORT void Patcher_cancelOperation(void) { s_cancel = 1; }
EXPORT Ver Patcher_getLocalVersion(void) { return s_local; }
EXPORT Ver Patcher_getServerVersion(void) { return s_server; }
EXPORT int Patcher_getUpdateStage(void) { return s_stage; }
EXPORT long long Patcher_getUpdateTotalSize(void) { return s_total; }

EXPORT Ver Patcher_loadLocalVersion(void)
{
    Ver base;
    read_local(&s_local, &base);
    return s_local;
}

EXPORT long long getTimeMillisec(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

/* Deletes the files of the last applied file list (patcher/config/files.txt) from the outer data. */
static void remove_patched(void)
{
    char *list = join(s_resPath, "patcher/config/files.txt"), line[1024], md5[64], rel[900];
    long long size;
    FILE *f = fopen(list, "r");
    while (f && fgets(line, sizeof line, f))
        if (sscanf(line, "%63s %lld %899[^\r\n]", md5, &size, rel) == 3) {
            char *p = join(s_resPath, rel);
            remove(p);
            free(p);
        }
    if (f)
        fclose(f);
    remove(list);
    free(list);
}

/* With no local version, or one made on another base, the outer data goes back to the base data
   (copied by the C# side) and Restart asks the caller to load its records again. */
EXPORT int Patcher_initresource(void)
{
    Ver ver, base;
    s_cancel = 0;
    s_stage = STAGE_CHECK_LOCAL;
    text(0, "checking local version", NULL);
    if (read_local(&ver, &base) && ver.v0 >= 0 && ver_same(base, s_baseVer)) {
        s_local = ver;
        s_stage = STAGE_NONE;
        return OK;
    }
    text(0, "installing game data", NULL);
    remove_patched();
    if (cb_deleteSepAbDir)
        cb_deleteSepAbDir();
    if ((cb_clearInstalledExpansionPack && !cb_clearInstalledExpansionPack()) ||
        (cb_copyResBaseFiles && !cb_copyResBaseFiles()))
        return fail("failed to install game data", NULL);
    if (!write_local(s_baseVer, s_baseVer))
        return fail("failed to write", "patcher/config/game_ver.sw");
    s_local = s_baseVer;
    s_stage = STAGE_NONE;
    return RESTART;
}

typedef struct { char md5[33], *rel; long long size; } Entry;

/* Fetches the server's version and file list, then every listed file whose copy in the outer data
   (else in the base data) has another MD5. Without force, only when the server's version is newer. */
static int sync(int force)
{
    Ver base;
    s_cancel = 0;
    s_total = s_doneBytes = 0;
    s_stage = STAGE_CHECK_SERVER;
    if (s_local.v0 < 0)
        read_local(&s_local, &base);
    text(0, "checking for update", NULL);
    char *vpath = join(s_resPath, "patcher/server/version.txt"), *lpath = join(s_resPath, "patcher/server/files.txt");
    char line[1024];
    Entry *todo = NULL;
    int ntodo = 0, ret = OK;
    if (!fetch("version.txt", vpath, NULL)) {
        ret = fail("failed to check for update", "version.txt");
        goto done;
    }
    FILE *f = fopen(vpath, "r");
    s_server = parse_ver(f && fgets(line, sizeof line, f) ? line : NULL);
    if (f)
        fclose(f);
    if (s_server.v0 < 0) {
        ret = fail("update server has error", "version.txt");
        goto done;
    }
    if (!force && !ver_less(s_local, s_server))
        goto done;
    if (!fetch("files.txt", lpath, NULL)) {
        ret = fail("failed to check for update", "files.txt");
        goto done;
    }
    f = fopen(lpath, "r");
    while (f && fgets(line, sizeof line, f)) {
        Entry e;
        char rel[900], got[33];
        if (sscanf(line, "%32s %lld %899[^\r\n]", e.md5, &e.size, rel) != 3)
            continue;
        char *out = join(s_resPath, rel), *in = join(s_basePath ? s_basePath : "", rel);
        file_md5(out, got);
        if (!got[0])
            file_md5(in, got);
        free(out);
        free(in);
        if (strcmp(got, e.md5)) {
            e.rel = strdup(rel);
            todo = realloc(todo, (ntodo + 1) * sizeof *todo);
            todo[ntodo++] = e;
            s_total += e.size;
        }
    }
    if (f)
        fclose(f);
    s_stage = STAGE_UPDATE;
    if (ntodo > 0) {
        u16 *res = to16(s_resPath);
        unsigned char can = 1, need = cb_needConfirmWirelessDownloading && cb_needConfirmWirelessDownloading(&can);
        if (need && !can && cb_popMessageBox) {
            char *q = tr("download the update over mobile data ?");
            u16 *w = to16(q);
            can = cb_popMessageBox(w, MB_YES_NO) == MB_RESULT_YES;
            free(w);
            free(q);
            if (cb_setConfirmWirelessDownloadingResult)
                cb_setConfirmWirelessDownloadingResult(can);
        }
        int space = !cb_checkDiskFreeSpace || cb_checkDiskFreeSpace(res, (unsigned long long)s_total);
        free(res);
        if (need && !can) {
            s_cancel = 1;
            ret = fail("update cancelled", NULL);
            goto done;
        }
        if (!space) {
            ret = fail("not enough disk space", NULL);
            goto done;
        }
    }
    text(0, "updating", NULL);
    for (int i = 0; i < ntodo; i++) {
        char *out = join(s_resPath, todo[i].rel);
        int ok = fetch(todo[i].rel, out, todo[i].md5);
        free(out);
        if (!ok) {
            ret = fail("failed to download", todo[i].rel);
            goto done;
        }
        s_doneBytes += todo[i].size;
        progress(s_total > 0 ? (double)s_doneBytes / s_total : 1, 1);
    }
    char *applied = join(s_resPath, "patcher/config/files.txt");
    make_dirs(applied);
    rename(lpath, applied);
    free(applied);
    Ver ver;
    read_local(&ver, &base);
    if (!write_local(s_server, base.v0 >= 0 ? base : s_baseVer)) {
        ret = fail("failed to write", "patcher/config/game_ver.sw");
        goto done;
    }
    s_local = s_server;
done:
    if (ret == OK) {
        progress(1, 1);
        text(0, "update finished", NULL);
    }
    for (int i = 0; i < ntodo; i++)
        free(todo[i].rel);
    free(todo);
    free(vpath);
    free(lpath);
    s_stage = STAGE_NONE;
    return ret;
}

EXPORT int Patcher_autoupdate(void) { return sync(0); }
EXPORT int Patcher_fullcheck(void) { return sync(1); }

/* Installs a local pack (an uncompressed tar archive) into the outer data; progress goes from
   progressBegin to progressEnd over the pack's bytes. */
EXPORT int Patcher_localupdate(const u16 *packPath, const u16 *packExpID, double progressBegin, double progressEnd, int inGame)
{
    char *pack = to8(packPath), hdr[512], name[260];
    FILE *f = fopen(pack, "rb");
    struct stat st;
    int ret = OK;
    s_cancel = 0;
    s_stage = STAGE_UPDATE;
    text(0, "installing", pack);
    if (!f || fstat(fileno(f), &st)) {
        ret = fail("failed to open", pack);
        goto done;
    }
    while (fread(hdr, 1, 512, f) == 512 && hdr[0]) {
        long long size = strtoll(hdr + 124, NULL, 8), pos = ftell(f);
        snprintf(name, sizeof name, "%.155s%s%.100s", hdr + 345, hdr[345] ? "/" : "", hdr);
        if (s_cancel) {
            ret = CANCEL;
            break;
        }
        if (hdr[156] == '0' || hdr[156] == 0) {
            char *out = join(s_resPath, name), buf[64 * 1024];
            make_dirs(out);
            FILE *o = fopen(out, "wb");
            long long left = size;
            while (o && left > 0) {
                size_t n = fread(buf, 1, left < (long long)sizeof buf ? left : sizeof buf, f);
                if (n == 0 || fwrite(buf, 1, n, o) != n)
                    break;
                left -= n;
            }
            if (!o || fclose(o) || left > 0) {
                free(out);
                ret = fail("failed to write", name);
                break;
            }
            free(out);
        }
        fseek(f, pos + (size + 511) / 512 * 512, SEEK_SET);
        progress(progressBegin + (progressEnd - progressBegin) * ftell(f) / (st.st_size ? st.st_size : 1), 1);
    }
done:
    if (ret == OK)
        progress(progressEnd, 1);
    if (f)
        fclose(f);
    free(pack);
    s_stage = STAGE_NONE;
    return ret;
}
