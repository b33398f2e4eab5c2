/*
 * Low-level mouse hooks (WH_MOUSE_LL) on the X display.
 * While a hook is installed, a thread of this library polls the pointer every 10 ms with its
 * own xcb connection (Xlib from a second thread hangs next to Mono's own Xlib use) and calls
 * the hook procedures on each button press and release, with the Windows message code and an
 * MSLLHOOKSTRUCT. Windows calls a low-level hook before the window gets the input and on the
 * thread that installed it; here the call comes up to 10 ms after the press and on this thread.
 */
#include <stdint.h>
#include <stdlib.h>
#include <pthread.h>
#include <time.h>
#include <unistd.h>
#include <xcb/xcb.h>

typedef int BOOL;
typedef struct { int x, y; } POINT;
typedef struct { POINT pt; unsigned mouseData, flags, time; uintptr_t dwExtraInfo; } MSLLHOOKSTRUCT;
typedef intptr_t (*HOOKPROC)(int code, uintptr_t wparam, MSLLHOOKSTRUCT *lparam);

#define WH_MOUSE_LL 14
#define HC_ACTION 0
#define MAX_HOOKS 16

/* Installed hooks, oldest first; a hook handle is its slot number plus one. */
static struct { HOOKPROC proc; int used; } hooks[MAX_HOOKS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int running;

/* The newest installed hook below the given slot; called with the lock held. */
static HOOKPROC hook_below(int slot)
{
    for (int i = slot - 1; i >= 0; i--)
        if (hooks[i].used)
            return hooks[i].proc;
    return NULL;
}

static HOOKPROC next_hook(int slot)
{
    HOOKPROC proc;
    pthread_mutex_lock(&lock);
    proc = hook_below(slot);
    pthread_mutex_unlock(&lock);
    return proc;
}

static void call_hooks(unsigned msg, int x, int y)
{
    MSLLHOOKSTRUCT info = { { x, y }, 0, 0, 0, 0 };
    struct timespec now;
    HOOKPROC proc = next_hook(MAX_HOOKS);
    clock_gettime(CLOCK_MONOTONIC, &now);
    info.time = (unsigned)(now.tv_sec * 1000 + now.tv_nsec / 1000000);
    /* The newest hook is called; it passes the input on with CallNextHookEx. */
    if (proc)
        proc(HC_ACTION, msg, &info);
}

static void *poll_pointer(void *arg)
{
    static const struct { uint16_t mask; unsigned down, up; } buttons[] = {
        { XCB_BUTTON_MASK_1, 0x0201, 0x0202 }, /* WM_LBUTTONDOWN, WM_LBUTTONUP */
        { XCB_BUTTON_MASK_3, 0x0204, 0x0205 }, /* WM_RBUTTONDOWN, WM_RBUTTONUP */
        { XCB_BUTTON_MASK_2, 0x0207, 0x0208 }, /* WM_MBUTTONDOWN, WM_MBUTTONUP */
    };
    xcb_connection_t *c = xcb_connect(NULL, NULL);
    xcb_window_t root;
    uint16_t last = 0;
    int first = 1;
    if (xcb_connection_has_error(c)) {
        xcb_disconnect(c);
        pthread_mutex_lock(&lock);
        running = 0;
        pthread_mutex_unlock(&lock);
        return NULL;
    }
    root = xcb_setup_roots_iterator(xcb_get_setup(c)).data->root;
    for (;;) {
        xcb_query_pointer_reply_t *p;
        int go;
        pthread_mutex_lock(&lock);
        go = hook_below(MAX_HOOKS) != NULL;
        if (!go)
            running = 0;
        pthread_mutex_unlock(&lock);
        if (!go)
            break;
        p = xcb_query_pointer_reply(c, xcb_query_pointer(c, root), NULL);
        if (p) {
            /* Buttons already held when the hook was set are not reported as presses. */
            if (first)
                last = p->mask;
            for (unsigned i = 0; i < sizeof buttons / sizeof buttons[0]; i++) {
                int was = (last & buttons[i].mask) != 0, is = (p->mask & buttons[i].mask) != 0;
                if (was != is)
                    call_hooks(is ? buttons[i].down : buttons[i].up, p->root_x, p->root_y);
            }
            last = p->mask;
            first = 0;
            free(p);
        }
        usleep(10000);
    }
    xcb_disconnect(c);
    return NULL;
}

void *SetWindowsHookEx(int id, HOOKPROC proc, void *module, unsigned thread)
{
    pthread_t t;
    int slot = -1, start;
    if (id != WH_MOUSE_LL || !proc)
        return NULL;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOOKS && slot < 0; i++)
        if (!hooks[i].used)
            slot = i;
    if (slot >= 0) {
        hooks[slot].proc = proc;
        hooks[slot].used = 1;
    }
    start = slot >= 0 && !running;
    if (start)
        running = 1;
    pthread_mutex_unlock(&lock);
    if (slot < 0)
        return NULL;
    if (start) {
        /* The thread ends by itself once no hook is left; nobody waits for it. */
        if (pthread_create(&t, NULL, poll_pointer, NULL) == 0)
            pthread_detach(t);
        else {
            pthread_mutex_lock(&lock);
            running = 0;
            pthread_mutex_unlock(&lock);
        }
    }
    return (void *)(intptr_t)(slot + 1);
}

BOOL UnhookWindowsHookEx(intptr_t hook)
{
    BOOL ok = 0;
    pthread_mutex_lock(&lock);
    if (hook >= 1 && hook <= MAX_HOOKS && hooks[hook - 1].used) {
        hooks[hook - 1].used = 0;
        hooks[hook - 1].proc = NULL;
        ok = 1;
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

intptr_t CallNextHookEx(intptr_t hook, int code, uintptr_t wparam, MSLLHOOKSTRUCT *lparam)
{
    HOOKPROC proc = hook >= 1 && hook <= MAX_HOOKS ? next_hook((int)hook - 1) : NULL;
    return proc ? proc(code, wparam, lparam) : 0;
}
