/*
 * Stand-in for netclient.dll, the client library of the LED controller's agent (declared in
 * src/netClient.cs). The controller is a device that is not available here, so this library plays
 * the device side itself: each controller is a folder on this computer,
 *
 *     <root>/<ip>_<port>/        root = $ELVELIA_HOSTS, default $HOME/PRIDERA/hosts
 *
 * and a device path "/xmstudio/media/x" (or a relative one, "setting/storage.cfg") is the file
 * <root>/<ip>_<port>/xmstudio/media/x. A host without a folder does not connect. If the folder holds
 * a file "passwd" with "user:pass" lines, only those logins are accepted; otherwise any login is.
 * Optional files of the host folder: "mounts" (mount paths reported by disk free, one a line) and
 * "device" ("<CATEGORY>-<MODEL4><ID12>", shared with stubs/devices/responder.py).
 * Every command the device gets (play, load, stop, reboot, restart, shell, clock, disconnect) is
 * appended as a line "<time> <name>[ <argument>]" to <root>/<ip>_<port>/agent.log.
 *
 * Exports match the DllImport declarations of netClient.cs (cdecl, strings as UTF-8 char*).
 * Built into libnetclient.so beside elvelia.exe by this folder's Makefile.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <ftw.h>
#include <glob.h>
#include <limits.h>
#include <netdb.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <time.h>
#include <unistd.h>

/* paths are cut at PATH_MAX by snprintf on purpose */
#pragma GCC diagnostic ignored "-Wformat-truncation"

#define EXPORT __attribute__((visibility("default")))
#define DEFAULT_PORT 19800
#define MAX_HANDLES 256

/* error codes of netClient.cs */
enum { ERR_NULL = 0, ERR_NET = 1, ERR_CANCEL = 4, ERR_CONNECT_HOST = 18, ERR_CONNECT_LOGIN = 21,
       ERR_FILE_OPEN = 33, ERR_FILE_READ = 34, ERR_FILE_WRITE = 35 };

typedef struct lsentry { char type; char *name; } lsentry;

typedef struct agent {
    pthread_mutex_t lock;      /* one command at a time */
    volatile int cancelled;    /* set by netagentcancel from any thread */
    int connected;
    char dir[PATH_MAX];        /* host folder */
    char state[16];            /* last play state, reported by 265 */
    lsentry *ls;               /* listing started by 518 */
    int lscount, lspos;
    int lasterror;
    int refs, closing;
} agent;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static agent *g_table[MAX_HANDLES];

/* ---- handle table: a handle stays valid until it is closed and no call still uses it ---- */

static agent *acquire(void *h)
{
    agent *a = NULL;
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < MAX_HANDLES; i++)
        if (g_table[i] && g_table[i] == h && !g_table[i]->closing) { a = g_table[i]; a->refs++; break; }
    pthread_mutex_unlock(&g_lock);
    return a;
}

static void ls_clear(agent *a)
{
    for (int i = 0; i < a->lscount; i++) free(a->ls[i].name);
    free(a->ls);
    a->ls = NULL;
    a->lscount = a->lspos = 0;
}

static void release(agent *a)
{
    int gone;
    pthread_mutex_lock(&g_lock);
    gone = --a->refs == 0 && a->closing;
    pthread_mutex_unlock(&g_lock);
    if (gone) {
        ls_clear(a);
        pthread_mutex_destroy(&a->lock);
        free(a);
    }
}

/* ---- host folder and paths ---- */

static void hosts_root(char *out, size_t n)
{
    const char *r = getenv("ELVELIA_HOSTS");
    if (r && *r) snprintf(out, n, "%s", r);
    else snprintf(out, n, "%s/PRIDERA/hosts", getenv("HOME") ? getenv("HOME") : ".");
}

static int is_dir(const char *p)
{
    struct stat st;
    return stat(p, &st) == 0 && S_ISDIR(st.st_mode);
}

/* Finds <root>/<host>_<port>; a name that is not a dotted address is also tried as its address. */
static int host_dir(const char *host, int port, char *out, size_t n)
{
    char root[PATH_MAX];
    hosts_root(root, sizeof root);
    snprintf(out, n, "%s/%s_%d", root, host, port);
    if (is_dir(out)) return 1;
    struct addrinfo hints = {0}, *res = NULL;
    hints.ai_family = AF_INET;
    if (getaddrinfo(host, NULL, &hints, &res) == 0 && res) {
        char ip[INET_ADDRSTRLEN];
        inet_ntop(AF_INET, &((struct sockaddr_in *)res->ai_addr)->sin_addr, ip, sizeof ip);
        freeaddrinfo(res);
        snprintf(out, n, "%s/%s_%d", root, ip, port);
        if (is_dir(out)) return 1;
    }
    return 0;
}

/* "user:pass" lines of <dir>/passwd; without that file any login is accepted. */
static int login_ok(const char *dir, const char *user, const char *pass)
{
    char path[PATH_MAX], line[512], want[512];
    snprintf(path, sizeof path, "%s/passwd", dir);
    FILE *f = fopen(path, "r");
    if (!f) return 1;
    snprintf(want, sizeof want, "%s:%s", user ? user : "", pass ? pass : "");
    int ok = 0;
    while (!ok && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        ok = strcmp(line, want) == 0;
    }
    fclose(f);
    return ok;
}

/* Maps a device path to the host folder: components "." and ".." are resolved without leaving it. */
static void map_path(const agent *a, const char *dev, char *out, size_t n)
{
    char tmp[PATH_MAX];
    size_t len;
    snprintf(out, n, "%s", a->dir);
    len = strlen(out);
    snprintf(tmp, sizeof tmp, "%s", dev ? dev : "");
    for (char *save = NULL, *c = strtok_r(tmp, "/", &save); c; c = strtok_r(NULL, "/", &save)) {
        if (strcmp(c, ".") == 0) continue;
        if (strcmp(c, "..") == 0) {
            char *s = strrchr(out, '/');
            if (s && (size_t)(s - out) >= strlen(a->dir)) *s = 0;
            len = strlen(out);
            continue;
        }
        len += snprintf(out + len, len < n ? n - len : 0, "/%s", c);
    }
}

static void agent_log(const agent *a, const char *name, const char *arg)
{
    char path[PATH_MAX], when[32];
    time_t t = time(NULL);
    struct tm tm;
    snprintf(path, sizeof path, "%s/agent.log", a->dir);
    FILE *f = fopen(path, "a");
    if (!f) return;
    localtime_r(&t, &tm);
    strftime(when, sizeof when, "%Y-%m-%d %H:%M:%S", &tm);
    if (arg) fprintf(f, "%s %s %s\n", when, name, arg);
    else fprintf(f, "%s %s\n", when, name);
    fclose(f);
}

/* ---- file work ---- */

static int mkdirs(const char *path)
{
    char tmp[PATH_MAX];
    snprintf(tmp, sizeof tmp, "%s", path);
    for (char *p = tmp + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(tmp, 0755); *p = '/'; }
    return mkdir(tmp, 0755) == 0 || (errno == EEXIST && is_dir(tmp)) ? 0 : -1;
}

static int copy_file(agent *a, const char *from, const char *to)
{
    char buf[65536];
    ssize_t r;
    int in = open(from, O_RDONLY), out;
    if (in < 0) { a->lasterror = ERR_FILE_OPEN; return -1; }
    out = open(to, O_WRONLY | O_CREAT | O_TRUNC, 0644);
    if (out < 0) { close(in); a->lasterror = ERR_FILE_OPEN; return -1; }
    while ((r = read(in, buf, sizeof buf)) > 0) {
        if (a->cancelled) { r = -1; a->lasterror = ERR_CANCEL; break; }
        if (write(out, buf, r) != r) { r = -1; a->lasterror = ERR_FILE_WRITE; break; }
    }
    if (r < 0 && a->lasterror != ERR_CANCEL && a->lasterror != ERR_FILE_WRITE) a->lasterror = ERR_FILE_READ;
    close(in);
    if (close(out) != 0) r = -1;
    return r < 0 ? -1 : 1;
}

/* A local path of the program may hold Windows separators ("...\\PRIDERA\\xmplayer3\\media/x.jpg"):
 * netclient.dll takes them as they are, this stand-in turns them into '/'. */
static void local_path(const char *in, char *out, size_t n)
{
    snprintf(out, n, "%s", in);
    for (char *c = out; *c; c++) if (*c == '\\') *c = '/';
}

static int lscmp(const void *x, const void *y)
{
    return strcmp(((const lsentry *)x)->name, ((const lsentry *)y)->name);
}

/* 518: reads the folder; entries are handed out by netagentfilelsget, '+' marks a folder. */
static int list_dir(agent *a, const char *path)
{
    DIR *d = opendir(path);
    struct dirent *e;
    ls_clear(a);
    if (!d) return -1;
    while ((e = readdir(d))) {
        if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0) continue;
        char full[PATH_MAX];
        snprintf(full, sizeof full, "%s/%s", path, e->d_name);
        a->ls = realloc(a->ls, (a->lscount + 1) * sizeof *a->ls);
        a->ls[a->lscount].type = is_dir(full) ? '+' : '-';
        a->ls[a->lscount].name = strdup(e->d_name);
        a->lscount++;
    }
    closedir(d);
    qsort(a->ls, a->lscount, sizeof *a->ls, lscmp);
    return 1;
}

static int rm_entry(const char *p, const struct stat *st, int flag, struct FTW *f)
{
    (void)st; (void)f;
    if (flag == FTW_DP) rmdir(p);
    else unlink(p);
    return 0;
}

/* ---- 1026 shell: "rm -rf <path>..." is carried out inside the host folder ---- */

/* Splits a command into words; quoted glob characters are escaped so glob() takes them literally. */
static int split_words(const char *s, char words[][PATH_MAX], int max)
{
    int n = 0;
    while (*s && n < max) {
        while (*s == ' ' || *s == '\t') s++;
        if (!*s) break;
        size_t k = 0;
        char *w = words[n];
        while (*s && *s != ' ' && *s != '\t' && k + 2 < PATH_MAX) {
            if (*s == '\'') {
                for (s++; *s && *s != '\'' && k + 2 < PATH_MAX; s++) {
                    if (strchr("*?[]\\", *s)) w[k++] = '\\';
                    w[k++] = *s;
                }
                if (*s) s++;
            } else if (*s == '"') {
                for (s++; *s && *s != '"' && k + 2 < PATH_MAX; s++) {
                    if (*s == '\\' && s[1] && strchr("\"\\$`", s[1])) s++;
                    if (strchr("*?[]\\", *s)) w[k++] = '\\';
                    w[k++] = *s;
                }
                if (*s) s++;
            } else if (*s == '\\' && s[1]) {
                w[k++] = *s++;
                w[k++] = *s++;
            } else {
                w[k++] = *s++;
            }
        }
        w[k] = 0;
        n++;
    }
    return n;
}

static void escape_glob(const char *in, char *out, size_t n)
{
    size_t k = 0;
    for (; *in && k + 2 < n; in++) {
        if (strchr("*?[]\\", *in)) out[k++] = '\\';
        out[k++] = *in;
    }
    out[k] = 0;
}

static int inside(const char *base, const char *path)
{
    size_t l = strlen(base);
    return strncmp(base, path, l) == 0 && (path[l] == '/' || path[l] == 0);
}

static void shell_rm(agent *a, char words[][PATH_MAX], int n)
{
    char realbase[PATH_MAX], root[PATH_MAX], pattern[2 * PATH_MAX], mapped[PATH_MAX];
    if (!realpath(a->dir, realbase)) return;
    escape_glob(a->dir, root, sizeof root);
    for (int i = 1; i < n; i++) {
        if (words[i][0] == '-') continue;
        /* the word is a pattern: map it under the host folder like any device path */
        agent tmp;
        snprintf(tmp.dir, sizeof tmp.dir, "%s", root);
        map_path(&tmp, words[i], mapped, sizeof mapped);
        snprintf(pattern, sizeof pattern, "%s", mapped);
        glob_t g;
        if (glob(pattern, GLOB_NOSORT, NULL, &g) != 0) continue;
        for (size_t j = 0; j < g.gl_pathc; j++) {
            char parent[PATH_MAX], realparent[PATH_MAX];
            const char *p = g.gl_pathv[j];
            snprintf(parent, sizeof parent, "%s", p);
            char *slash = strrchr(parent, '/');
            if (!slash) continue;
            *slash = 0;
            /* never the host folder itself, nor anything reached through a link leading out */
            if (!realpath(parent, realparent) || !inside(realbase, realparent)) continue;
            char realself[PATH_MAX];
            if (realpath(p, realself) && strcmp(realself, realbase) == 0) continue;
            /* nor the stand-in's own files at the top of the host folder */
            const char *base = p + (slash - parent) + 1;
            if (strcmp(realparent, realbase) == 0 && (!strcmp(base, "agent.log") || !strcmp(base, "passwd")
                || !strcmp(base, "device") || !strcmp(base, "mounts"))) continue;
            struct stat st;
            if (lstat(p, &st) != 0) continue;
            if (S_ISDIR(st.st_mode)) nftw(p, rm_entry, 16, FTW_DEPTH | FTW_PHYS);
            else unlink(p);
        }
        globfree(&g);
    }
}

static void shell(agent *a, const char *cmd)
{
    static char words[64][PATH_MAX];
    static pthread_mutex_t wl = PTHREAD_MUTEX_INITIALIZER;
    pthread_mutex_lock(&wl);
    int n = split_words(cmd, words, 64);
    if (n > 0 && strcmp(words[0], "rm") == 0) shell_rm(a, words, n);
    pthread_mutex_unlock(&wl);
}

/* ---- 516 disk free ---- */

static int disk_free(agent *a, char *buf, int size)
{
    char mounts[16][256], path[PATH_MAX], line[PATH_MAX];
    int nm = 0;
    struct statvfs vs;
    if (statvfs(a->dir, &vs) != 0) return -1;

    /* mounts: the "mounts" file, else the internal card and an SD card */
    snprintf(path, sizeof path, "%s/mounts", a->dir);
    FILE *f = fopen(path, "r");
    if (f) {
        while (nm < 16 && fgets(line, sizeof line, f)) {
            line[strcspn(line, "\r\n")] = 0;
            if (line[0]) snprintf(mounts[nm++], sizeof mounts[0], "%s", line);
        }
        fclose(f);
    }
    if (nm == 0) {
        snprintf(mounts[nm++], sizeof mounts[0], "%s", "/xmstudio/media");
        snprintf(mounts[nm++], sizeof mounts[0], "%s", "/mnt/sd");
    }

    /* the program parses the counts as 32-bit numbers */
    unsigned long long total = vs.f_blocks, avail = vs.f_bavail;
    if (total > INT32_MAX) total = INT32_MAX;
    if (avail > INT32_MAX) avail = INT32_MAX;
    int len = 0;
    for (int i = 0; i < nm; i++) {
        int w = snprintf(buf + len, size - len, "%s%lu %llu %llu %s", i ? "\n\r" : "",
                         (unsigned long)vs.f_frsize, total, avail, mounts[i]);
        if (w < 0 || w >= size - len) break;
        len += w;
    }
    return len;
}

/* ---- exports ---- */

EXPORT void *netagentopen(const char *host, int port, const char *user, const char *pass);
EXPORT int netagentreconnect(void *h, const char *host, int port, const char *user, const char *pass);

static int do_connect(agent *a, const char *host, int port, const char *user, const char *pass)
{
    char dir[PATH_MAX];
    a->connected = 0;
    a->cancelled = 0;
    ls_clear(a);
    if (!host || !*host) { a->lasterror = ERR_CONNECT_HOST; return -1; }
    if (port <= 0) port = DEFAULT_PORT;
    if (!host_dir(host, port, dir, sizeof dir)) { a->lasterror = ERR_CONNECT_HOST; return -1; }
    if (!login_ok(dir, user, pass)) { a->lasterror = ERR_CONNECT_LOGIN; return -1; }
    snprintf(a->dir, sizeof a->dir, "%s", dir);
    a->connected = 1;
    a->lasterror = ERR_NULL;
    return 0;
}

EXPORT void *netagentopen(const char *host, int port, const char *user, const char *pass)
{
    agent *a = calloc(1, sizeof *a);
    int slot = -1;
    if (!a) return NULL;
    pthread_mutex_init(&a->lock, NULL);
    snprintf(a->state, sizeof a->state, "play");
    if (host && do_connect(a, host, port, user, pass) < 0) {
        pthread_mutex_destroy(&a->lock);
        free(a);
        return NULL;
    }
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < MAX_HANDLES; i++) if (!g_table[i]) { g_table[i] = a; slot = i; break; }
    pthread_mutex_unlock(&g_lock);
    if (slot < 0) { pthread_mutex_destroy(&a->lock); free(a); return NULL; }
    return a;
}

EXPORT int netagentreconnect(void *h, const char *host, int port, const char *user, const char *pass)
{
    agent *a = acquire(h);
    if (!a) return -1;
    pthread_mutex_lock(&a->lock);
    int r = do_connect(a, host, port, user, pass);
    pthread_mutex_unlock(&a->lock);
    release(a);
    return r;
}

EXPORT int netagentclose(void *h)
{
    agent *a = acquire(h);
    if (!a) return -1;
    a->cancelled = 1;
    pthread_mutex_lock(&g_lock);
    a->closing = 1;
    for (int i = 0; i < MAX_HANDLES; i++) if (g_table[i] == a) g_table[i] = NULL;
    pthread_mutex_unlock(&g_lock);
    release(a);
    return 0;
}

/* Called from another thread while a call runs: that call and later transfers stop at once. */
EXPORT int netagentcancel(void *h)
{
    agent *a = acquire(h);
    if (!a) return -1;
    a->cancelled = 1;
    release(a);
    return 0;
}

static const char *simple_name(unsigned cmd)
{
    switch (cmd) {
    case 3: return "disconnect";
    case 19: return "reboot";
    case 257: return "new";
    case 258: return "play";
    case 259: return "goon";
    case 260: return "shut";
    case 261: return "stop";
    case 262: return "wait";
    case 263: return "stay";
    case 1025: return "restart";
    default: return NULL;
    }
}

/*
 * One entry point for every command; netClient.cs calls it with several argument shapes
 * (netagentcmdsimp, netagentcmdfile, netagentcmdconf, netagentcmddraw and the buffer form), so each
 * command reads only the arguments its shape passes.
 */
EXPORT int netagentcommand(void *h, unsigned int cmd, void *p1, void *p2, void *p3, int *p4)
{
    agent *a = acquire(h);
    const char *s1 = p1, *s2 = p2;
    char path[PATH_MAX], path2[PATH_MAX], arg[64];
    int r = -1;
    if (!a) return -1;
    pthread_mutex_lock(&a->lock);
    if (!a->connected) { a->lasterror = ERR_NET; goto done; }
    /* after a cancel only the short commands still reach the device */
    if (a->cancelled && !simple_name(cmd)) { a->lasterror = ERR_CANCEL; goto done; }

    switch (cmd) {
    case 515: /* delete file */
        if (!s1) break;
        map_path(a, s1, path, sizeof path);
        r = unlink(path) == 0 ? 1 : -1;
        break;
    case 516: { /* disk free */
        char buf[1024];
        int size = p4 && *p4 > 0 && *p4 <= 1024 ? *p4 : 1024;
        int len = disk_free(a, buf, size);
        if (len <= 0 || !p3) break;
        memcpy(p3, buf, len);
        if (len < size) ((char *)p3)[len] = 0;
        if (p4) *p4 = len;
        r = len;
        break;
    }
    case 517: /* get: device p1 -> local p2 */
        if (!s1 || !s2) break;
        map_path(a, s1, path, sizeof path);
        local_path(s2, path2, sizeof path2);
        r = is_dir(path) ? -1 : copy_file(a, path, path2);
        break;
    case 518: /* list */
        if (!s1) break;
        map_path(a, s1, path, sizeof path);
        r = list_dir(a, path);
        break;
    case 520: /* put: local p1 -> device p2 */
        if (!s1 || !s2) break;
        map_path(a, s2, path, sizeof path);
        snprintf(path2, sizeof path2, "%s", path);
        if (strrchr(path2, '/')) *strrchr(path2, '/') = 0;
        if (mkdirs(path2) < 0) { a->lasterror = ERR_FILE_WRITE; break; }
        local_path(s1, path2, sizeof path2);
        r = copy_file(a, path2, path);
        break;
    case 525: /* mkdir, also fine when it is there */
        if (!s1) break;
        map_path(a, s1, path, sizeof path);
        r = mkdirs(path) == 0 ? 1 : -1;
        break;
    case 526: /* rmdir */
        if (!s1) break;
        map_path(a, s1, path, sizeof path);
        r = strcmp(path, a->dir) != 0 && rmdir(path) == 0 ? 1 : -1;
        break;
    case 264: /* load and play a playlist */
        agent_log(a, "load", s1 ? s1 : "");
        snprintf(a->state, sizeof a->state, "play");
        r = 1;
        break;
    case 266: /* intercut a playlist */
        agent_log(a, "intercut", s1 ? s1 : "");
        snprintf(a->state, sizeof a->state, "play");
        r = 1;
        break;
    case 265: { /* play status */
        int size = p4 && *p4 > 0 && *p4 <= 1024 ? *p4 : 1024;
        int len = snprintf(arg, sizeof arg, "%s", a->state);
        if (!p3 || len >= size) break;
        memcpy(p3, arg, len + 1);
        if (p4) *p4 = len;
        r = len;
        break;
    }
    case 1026: /* shell command */
        agent_log(a, "shell", s1 ? s1 : "");
        if (s1) shell(a, s1);
        r = 1;
        break;
    case 1029: /* clock "MMDDhhmmYYYY.ss" */
        agent_log(a, "clock", s1 ? s1 : "");
        r = 1;
        break;
    default: {
        const char *name = simple_name(cmd);
        if (name) {
            agent_log(a, name, NULL);
            if (cmd == 258 || cmd == 260 || cmd == 261 || cmd == 263) snprintf(a->state, sizeof a->state, "%s", name);
            if (cmd == 3) { a->connected = 0; ls_clear(a); }
            r = 1;
        } else if (cmd >= 769 && cmd <= 772) {
            r = 1; /* draw commands: nothing to draw on */
        } else {
            snprintf(arg, sizeof arg, "%u", cmd);
            agent_log(a, "command", arg);
            r = 1;
        }
    }
    }
done:
    pthread_mutex_unlock(&a->lock);
    release(a);
    return r;
}

/* Next entry of the 518 listing: buf[0] is '+' for a folder or '-' for a file, the name follows. */
EXPORT int netagentfilelsget(void *h, unsigned char *buf, int size)
{
    agent *a = acquire(h);
    int r = 0;
    if (!a) return -1;
    pthread_mutex_lock(&a->lock);
    if (buf && size > 1 && a->lspos < a->lscount && !a->cancelled) {
        lsentry *e = &a->ls[a->lspos++];
        int n = (int)strlen(e->name);
        if (n > size - 2) n = size - 2;
        buf[0] = (unsigned char)e->type;
        memcpy(buf + 1, e->name, n);
        buf[n + 1] = 0;
        r = n + 1;
    }
    pthread_mutex_unlock(&a->lock);
    release(a);
    return r;
}

EXPORT int netagentgetlasterror(void *h)
{
    agent *a = acquire(h);
    int r = a ? a->lasterror : ERR_NET;
    if (a) release(a);
    return r;
}

/* Not called by the program: no-ops. */
EXPORT void *netagentsearch(int port, int *error) { (void)port; if (error) *error = 0; return NULL; }
EXPORT void netagentcleanremote(void *list) { (void)list; }
EXPORT int netagentgetremote(void *list, int index, unsigned char *info, int size, unsigned int *ip)
{ (void)list; (void)index; (void)info; (void)size; if (ip) *ip = 0; return 0; }
EXPORT int netagentgetprogress(void *h, unsigned int *count, unsigned int *total)
{ (void)h; if (count) *count = 0; if (total) *total = 0; return 0; }
EXPORT int netagentgetinfo(void *h, unsigned char *info, int size) { (void)h; (void)info; (void)size; return 0; }
EXPORT int netagentgetclass(void *h) { (void)h; return 0; }
EXPORT int netagentgetneterror(void *h) { (void)h; return 0; }
EXPORT int netagentgetremoteerror(void *h) { (void)h; return 0; }
EXPORT void netagentsettimeout(int timeout, int flag) { (void)timeout; (void)flag; }
