/*
 * Stand-in for the Windows host (user32, gdi32, kernel32) on a machine without Windows.
 * CCWin.dll.config maps those DLLs to this library. It holds exactly the entry points that
 * CCWin declares, keeps the state each call is given, and returns what Windows returns where
 * the work can be done here; otherwise the failure value Windows documents.
 * Window handles are X window ids (Mono's Control.Handle); the desktop is the X root window.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <X11/Xlib.h>

typedef int BOOL;
typedef struct { int x, y; } POINT;
typedef struct { int cx, cy; } SIZE;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct { void *hdc; int fErase; RECT rcPaint; int fRestore; int fIncUpdate; unsigned char rgbReserved[32]; } PAINTSTRUCT;
typedef struct { int cbSize; int flags; void *hCursor; POINT ptScreenPos; } CURSORINFO;
typedef struct { unsigned char BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;

/* ---- one X connection of our own, used on the caller's (UI) thread ---- */
static Display *display;

static Display *stub_display(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

static int window_rect(uintptr_t hwnd, RECT *r)
{
    Display *d = stub_display();
    XWindowAttributes a;
    Window child;
    int x, y;
    if (!d)
        return 0;
    if (hwnd == 0)
        hwnd = DefaultRootWindow(d);
    if (!XGetWindowAttributes(d, (Window)hwnd, &a))
        return 0;
    XTranslateCoordinates(d, (Window)hwnd, DefaultRootWindow(d), 0, 0, &x, &y, &child);
    r->left = x;
    r->top = y;
    r->right = x + a.width;
    r->bottom = y + a.height;
    return 1;
}

/* ---- window longs: what SetWindowLong stores is what GetWindowLong gives back ---- */
#define MAX_LONGS 256
static struct { uintptr_t hwnd; int index; int value; } longs[MAX_LONGS];
static int nlongs;

static int *window_long(uintptr_t hwnd, int index, int create)
{
    for (int i = 0; i < nlongs; i++)
        if (longs[i].hwnd == hwnd && longs[i].index == index)
            return &longs[i].value;
    if (!create || nlongs == MAX_LONGS)
        return NULL;
    longs[nlongs].hwnd = hwnd;
    longs[nlongs].index = index;
    longs[nlongs].value = 0;
    return &longs[nlongs++].value;
}

int GetWindowLong(uintptr_t hwnd, int index)
{
    int *v = window_long(hwnd, index, 0);
    return v ? *v : 0;
}

int SetWindowLong(uintptr_t hwnd, int index, int value)
{
    int *v = window_long(hwnd, index, 1);
    int old;
    if (!v)
        return 0;
    old = *v;
    *v = value;
    return old;
}

/* ---- GDI handles: DCs, bitmaps, and what each DC has selected ---- */
#define MAX_HANDLES 1024
enum { H_FREE, H_DC, H_BITMAP };
static struct { int kind; uintptr_t selected; } handles[MAX_HANDLES];
#define HANDLE_BASE 0x1000
#define STOCK_BITMAP (HANDLE_BASE - 1)

static uintptr_t new_handle(int kind)
{
    for (int i = 1; i < MAX_HANDLES; i++)
        if (handles[i].kind == H_FREE) {
            handles[i].kind = kind;
            handles[i].selected = kind == H_DC ? STOCK_BITMAP : 0;
            return HANDLE_BASE + i;
        }
    return 0;
}

static int handle_kind(uintptr_t h)
{
    if (h == STOCK_BITMAP)
        return H_BITMAP;
    if (h <= HANDLE_BASE || h >= HANDLE_BASE + MAX_HANDLES)
        return H_FREE;
    return handles[h - HANDLE_BASE].kind;
}

/* Frees a table handle of the given kind; 0 when h is not one. */
static BOOL free_handle(uintptr_t h, int kind)
{
    if (handle_kind(h) != kind)
        return 0;
    handles[h - HANDLE_BASE].kind = H_FREE;
    return 1;
}

/*
 * The DC of a window (not the screen's) is a libgdiplus graphics on that X window, which
 * Graphics.FromHdc accepts, so what is drawn through it reaches the window. The screen's DC
 * (GetDC(0), GetDC of the desktop) is a handle of the table above, as the memory DCs are.
 */
extern int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);
#define MAX_WINDOW_DCS 64
static void *window_dcs[MAX_WINDOW_DCS];

void *GetDC(uintptr_t hwnd)
{
    Display *d = stub_display();
    if (hwnd && d && hwnd != DefaultRootWindow(d)) {
        XWindowAttributes a;
        void *graphics = NULL;
        if (XGetWindowAttributes(d, (Window)hwnd, &a)
                && GdipCreateFromXDrawable_linux((Drawable)hwnd, d, &graphics) == 0 && graphics) {
            for (int i = 0; i < MAX_WINDOW_DCS; i++)
                if (!window_dcs[i]) {
                    window_dcs[i] = graphics;
                    return graphics;
                }
            GdipDeleteGraphics(graphics);
            return NULL;
        }
    }
    return (void *)new_handle(H_DC);
}

int ReleaseDC(uintptr_t hwnd, uintptr_t hdc)
{
    for (int i = 0; hdc && i < MAX_WINDOW_DCS; i++)
        if ((uintptr_t)window_dcs[i] == hdc) {
            GdipDeleteGraphics(window_dcs[i]);
            window_dcs[i] = NULL;
            XFlush(stub_display());
            return 1;
        }
    return free_handle(hdc, H_DC);
}

void *CreateDCA(const char *driver, const char *device, const char *output, int init)
{
    /* This host has one display, whatever driver name is asked for. */
    return GetDC(0);
}

void *CreateCompatibleDC(uintptr_t hdc)
{
    if (hdc && handle_kind(hdc) != H_DC)
        return NULL;
    return (void *)new_handle(H_DC);
}

void *CreateCompatibleBitmap(uintptr_t hdc, int width, int height)
{
    if (handle_kind(hdc) != H_DC)
        return NULL;
    return (void *)new_handle(H_BITMAP);
}

void *SelectObject(uintptr_t hdc, uintptr_t obj)
{
    uintptr_t old;
    if (handle_kind(hdc) != H_DC)
        return NULL;
    /* A bitmap handle made elsewhere (e.g. Bitmap.GetHbitmap) is taken as given. */
    if (!obj || handle_kind(obj) == H_DC)
        return NULL;
    old = handles[hdc - HANDLE_BASE].selected;
    handles[hdc - HANDLE_BASE].selected = obj;
    return (void *)old;
}

BOOL DeleteObject(uintptr_t obj)
{
    if (obj == STOCK_BITMAP)
        return 1;
    if (obj > HANDLE_BASE && obj < HANDLE_BASE + MAX_HANDLES)
        return free_handle(obj, H_BITMAP);
    /* A bitmap handle made elsewhere (e.g. Bitmap.GetHbitmap) is let go by its maker. */
    return obj != 0;
}

BOOL DeleteDC(uintptr_t hdc)
{
    return free_handle(hdc, H_DC);
}

BOOL BitBlt(uintptr_t dst, int x, int y, int w, int h, uintptr_t src, int sx, int sy, int rop)
{
    return handle_kind(dst) == H_DC && handle_kind(src) == H_DC;
}

/* ---- painting ---- */
void *BeginPaint(uintptr_t hwnd, PAINTSTRUCT *ps)
{
    RECT r;
    memset(ps, 0, sizeof *ps);
    ps->hdc = GetDC(hwnd);
    if (window_rect(hwnd, &r)) {
        ps->rcPaint.right = r.right - r.left;
        ps->rcPaint.bottom = r.bottom - r.top;
    }
    return ps->hdc;
}

BOOL EndPaint(uintptr_t hwnd, PAINTSTRUCT *ps)
{
    ReleaseDC(hwnd, (uintptr_t)ps->hdc);
    return 1;
}

BOOL ValidateRect(uintptr_t hwnd, RECT *r)
{
    return hwnd != 0;
}

/* ---- windows, cursor, input ---- */
void *GetDesktopWindow(void)
{
    Display *d = stub_display();
    return d ? (void *)DefaultRootWindow(d) : NULL;
}

BOOL GetWindowRect(uintptr_t hwnd, RECT *r)
{
    return window_rect(hwnd, r);
}

BOOL ScreenToClient(uintptr_t hwnd, POINT *p)
{
    RECT r;
    if (!window_rect(hwnd, &r))
        return 0;
    p->x -= r.left;
    p->y -= r.top;
    return 1;
}

void *ChildWindowFromPointEx(uintptr_t parent, POINT pt, unsigned flags)
{
    /* No child windows are reported: the parent answers for every point inside it. */
    RECT r;
    if (!window_rect(parent, &r))
        return NULL;
    if (pt.x < 0 || pt.y < 0 || pt.x >= r.right - r.left || pt.y >= r.bottom - r.top)
        return NULL;
    return (void *)parent;
}

BOOL GetCursorInfo(CURSORINFO *ci)
{
    Display *d = stub_display();
    Window root, child;
    int rx = 0, ry = 0, wx, wy;
    unsigned mask;
    if (d)
        XQueryPointer(d, DefaultRootWindow(d), &root, &child, &rx, &ry, &wx, &wy, &mask);
    ci->cbSize = sizeof *ci;
    ci->flags = 0; /* no cursor image is available here */
    ci->hCursor = NULL;
    ci->ptScreenPos.x = rx;
    ci->ptScreenPos.y = ry;
    return d != NULL;
}

BOOL ReleaseCapture(void)
{
    return 1;
}

/* The top-level window holding hwnd: among its ancestors, the one whose parent is the root. */
static Window toplevel(Display *d, Window w)
{
    Window root, parent, *children;
    unsigned n;
    for (;;) {
        if (!XQueryTree(d, w, &root, &parent, &children, &n))
            return w;
        if (children)
            XFree(children);
        if (!parent || parent == root)
            return w;
        w = parent;
    }
}

/* Windows' move and size loop: follows the pointer until the left button is released.
 * edge 0 moves the window; 1..8 (WMSZ_LEFT..WMSZ_BOTTOMRIGHT) drag that edge or corner. */
static void track(uintptr_t hwnd, int edge)
{
    Display *d = stub_display();
    Window root, top, r, c;
    RECT start;
    int px, py, nx, ny, wx, wy, x, y, w, h, lx, ly, lw, lh;
    unsigned mask;
    if (!d)
        return;
    root = DefaultRootWindow(d);
    top = toplevel(d, (Window)hwnd);
    if (!window_rect(top, &start))
        return;
    if (!XQueryPointer(d, root, &r, &c, &px, &py, &wx, &wy, &mask) || !(mask & Button1Mask))
        return;
    lx = start.left, ly = start.top, lw = start.right - start.left, lh = start.bottom - start.top;
    for (;;) {
        struct timespec ts = { 0, 10 * 1000 * 1000 };
        if (!XQueryPointer(d, root, &r, &c, &nx, &ny, &wx, &wy, &mask))
            break;
        x = start.left, y = start.top, w = start.right - start.left, h = start.bottom - start.top;
        if (edge == 0) {
            x += nx - px;
            y += ny - py;
        } else {
            if (edge == 1 || edge == 4 || edge == 7) { x += nx - px; w -= nx - px; }
            if (edge == 2 || edge == 5 || edge == 8) w += nx - px;
            if (edge == 3 || edge == 4 || edge == 5) { y += ny - py; h -= ny - py; }
            if (edge == 6 || edge == 7 || edge == 8) h += ny - py;
            if (w < 1) w = 1;
            if (h < 1) h = 1;
        }
        if (x != lx || y != ly || w != lw || h != lh) {
            XMoveResizeWindow(d, top, x, y, (unsigned)w, (unsigned)h);
            XFlush(d);
            lx = x, ly = y, lw = w, lh = h;
        }
        if (!(mask & Button1Mask))
            break;
        nanosleep(&ts, NULL);
    }
}

#define WM_SYSCOMMAND 0x0112
#define SC_SIZE 0xF000
#define SC_MOVE 0xF010

int SendMessage(uintptr_t hwnd, unsigned msg, int wparam, int lparam)
{
    /* WM_SYSCOMMAND SC_MOVE (e.g. SC_MOVE | HTCAPTION) and SC_SIZE + WMSZ_* run the loop as
     * Windows does and return when the button is let go. Other messages are not handled. */
    if (msg == WM_SYSCOMMAND && hwnd) {
        if ((wparam & 0xFFF0) == SC_MOVE)
            track(hwnd, 0);
        else if ((wparam & 0xFFF0) == SC_SIZE && (wparam & 0xF) >= 1 && (wparam & 0xF) <= 8)
            track(hwnd, wparam & 0xF);
    }
    return 0;
}

BOOL AnimateWindow(uintptr_t hwnd, int time, int flags)
{
    return hwnd != 0;
}

#define MAX_LAYERED 64
static struct { uintptr_t hwnd; POINT pos; SIZE size; BLENDFUNCTION blend; } layered[MAX_LAYERED];

BOOL UpdateLayeredWindow(uintptr_t hwnd, uintptr_t dst, POINT *pos, SIZE *size, uintptr_t src,
                         POINT *srcpos, int key, BLENDFUNCTION *blend, int flags)
{
    int i;
    if (!hwnd || handle_kind(src) != H_DC)
        return 0;
    for (i = 0; i < MAX_LAYERED && layered[i].hwnd && layered[i].hwnd != hwnd; i++)
        ;
    if (i == MAX_LAYERED)
        return 0;
    layered[i].hwnd = hwnd;
    if (pos)
        layered[i].pos = *pos;
    if (size)
        layered[i].size = *size;
    layered[i].blend = *blend;
    /* As on Windows, the window is moved to pos and sized to size. */
    if (pos || size) {
        Display *d = stub_display();
        RECT r;
        if (d && window_rect(hwnd, &r)) {
            Window top = toplevel(d, (Window)hwnd);
            int x = pos ? pos->x : r.left, y = pos ? pos->y : r.top;
            int w = size ? size->cx : r.right - r.left, h = size ? size->cy : r.bottom - r.top;
            if (w > 0 && h > 0 && (x != r.left || y != r.top || w != r.right - r.left || h != r.bottom - r.top)) {
                XMoveResizeWindow(d, top, x, y, (unsigned)w, (unsigned)h);
                XFlush(d);
            }
        }
    }
    return 1;
}

/* ---- the desktop's icon list: this host has no shell list view and no other process's
 * memory to reach, so these answer as Windows does when the window is not found. ---- */
void *FindWindow(const char *cls, const char *name) { return NULL; }
void *FindWindowEx(uintptr_t parent, uintptr_t after, const char *cls, const char *name) { return NULL; }
unsigned GetWindowThreadProcessId(uintptr_t hwnd, unsigned *pid) { if (pid) *pid = 0; return 0; }
void *OpenProcess(unsigned access, BOOL inherit, unsigned pid) { return NULL; }
void *VirtualAllocEx(uintptr_t proc, void *addr, unsigned size, unsigned type, unsigned protect) { return NULL; }
BOOL VirtualFreeEx(uintptr_t proc, void *addr, unsigned size, unsigned type) { return 0; }
BOOL CloseHandle(uintptr_t h) { return 0; }
BOOL WriteProcessMemory(uintptr_t proc, void *addr, void *buf, int size, unsigned *written) { return 0; }
BOOL ReadProcessMemory(uintptr_t proc, void *addr, void *buf, int size, unsigned *read) { return 0; }
