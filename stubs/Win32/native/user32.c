/* Stands in for user32.dll (libuser32.so): window calls forward to Win32Shim.NativeBridge; message ids, hooks and the update lock are kept here. */
#include "shim.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sys/syscall.h>

typedef int BOOL;
typedef intptr_t HWND;
typedef uint16_t WCHAR;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

HWND GetForegroundWindow(void) { return call(OP_ACTIVE, 0, 0, 0, 0); }
HWND GetActiveWindow(void) { return call(OP_ACTIVE, 0, 0, 0, 0); }
HWND GetFocus(void) { return call(OP_GETFOCUS, 0, 0, 0, 0); }
HWND SetFocus(HWND h) { return call(OP_SETFOCUS, h, 0, 0, 0); }
HWND GetParent(HWND h) { return call(OP_PARENT, h, 0, 0, 0); }
BOOL EnableWindow(HWND h, BOOL enable) { return (BOOL)call(OP_ENABLE, h, enable, 0, 0); }
BOOL GetWindowRect(HWND h, int32_t *rect) { return (BOOL)call(OP_RECT, h, (intptr_t)rect, 0, 0); }
short GetKeyState(int key) { return (short)call(OP_KEYSTATE, key, 0, 0, 0); }
BOOL IsWindowUnicode(HWND h) { return 1; }

intptr_t SendMessageW(HWND h, uint32_t msg, intptr_t w, intptr_t l) { return call(OP_SEND, h, msg, w, l); }
BOOL PostMessageW(HWND h, uint32_t msg, intptr_t w, intptr_t l) { return (BOOL)call(OP_POST, h, msg, w, l); }
ALIAS(SendMessageA, SendMessageW)
ALIAS(PostMessageA, PostMessageW)

/* Class names are ASCII: the A forms narrow what the W forms give. */
int GetClassNameW(HWND h, WCHAR *buf, int max) { return max > 0 ? (int)call(OP_CLASS, h, (intptr_t)buf, max, 0) : 0; }
int GetClassNameA(HWND h, char *buf, int max)
{
    WCHAR w[256];
    int n = GetClassNameW(h, w, max < 256 ? max : 256);
    for (int i = 0; i <= n && max > 0; i++) buf[i] = (char)w[i];
    return n;
}

static char *narrow(const WCHAR *s)
{
    if (!s) return NULL;
    size_t n = 0;
    while (s[n]) n++;
    char *r = malloc(n + 1);
    for (size_t i = 0; i <= n; i++) r[i] = (char)s[i];
    return r;
}

HWND FindWindowExA(HWND parent, HWND after, const char *cls, const char *title)
{
    return call(OP_FINDCHILD, parent, after, (intptr_t)cls, (intptr_t)title);
}
HWND FindWindowExW(HWND parent, HWND after, const WCHAR *cls, const WCHAR *title)
{
    char *c = narrow(cls), *t = narrow(title);
    HWND r = FindWindowExA(parent, after, c, t);
    free(c);
    free(t);
    return r;
}

/* One id per name (compared without case, as Windows does), from 0xC000 up. */
static char **messages;
static unsigned message_count;
uint32_t RegisterWindowMessageA(const char *name)
{
    if (!name || !*name) return 0;
    pthread_mutex_lock(&lock);
    unsigned i = 0;
    while (i < message_count && strcasecmp(messages[i], name)) i++;
    if (i == message_count && i < 0x4000) {
        messages = realloc(messages, (i + 1) * sizeof *messages);
        messages[message_count++] = strdup(name);
    }
    pthread_mutex_unlock(&lock);
    return i < 0x4000 ? 0xC000 + i : 0;
}
uint32_t RegisterWindowMessageW(const WCHAR *name)
{
    char *s = narrow(name);
    uint32_t id = RegisterWindowMessageA(s);
    free(s);
    return id;
}

/* Hooks are kept in a table; no window messages reach them here. */
#define MAX_HOOKS 256
static struct { void *proc; int type, thread; } hooks[MAX_HOOKS];
intptr_t SetWindowsHookExW(int type, void *proc, intptr_t module, int thread)
{
    intptr_t handle = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; proc && i < MAX_HOOKS && !handle; i++)
        if (!hooks[i].proc) {
            hooks[i].proc = proc, hooks[i].type = type, hooks[i].thread = thread;
            handle = i + 1;
        }
    pthread_mutex_unlock(&lock);
    return handle;
}
ALIAS(SetWindowsHookExA, SetWindowsHookExW)
BOOL UnhookWindowsHookEx(intptr_t handle)
{
    BOOL done = 0;
    pthread_mutex_lock(&lock);
    if (handle > 0 && handle <= MAX_HOOKS && hooks[handle - 1].proc) {
        hooks[handle - 1].proc = NULL;
        done = 1;
    }
    pthread_mutex_unlock(&lock);
    return done;
}
intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t w, intptr_t l) { return 0; }

/* All windows live on the caller's (the UI) thread of this process. */
uint32_t GetWindowThreadProcessId(HWND h, uint32_t *pid)
{
    if (pid) *pid = (uint32_t)getpid();
    return (uint32_t)syscall(SYS_gettid);
}

/* One window at a time may be locked; 0 unlocks. */
static HWND locked;
BOOL LockWindowUpdate(HWND h)
{
    if (h && locked && locked != h) return 0;
    locked = h;
    return 1;
}

/* Every device context here is the screen's. */
intptr_t GetDC(HWND h) { return h ? h : 1; }
int ReleaseDC(HWND h, intptr_t dc) { return 1; }
