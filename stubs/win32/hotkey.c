/*
 * Hot keys (RegisterHotKey, UnregisterHotKey) on the X display.
 * A registration grabs its key combination on the root window over this file's own xcb
 * connection, also with Caps Lock and Num Lock held so that those locks do not hide it; a
 * combination that cannot be grabbed is refused, as Windows refuses one that is taken. A thread
 * waits for the grabbed presses and posts WM_HOTKEY to the window that registered the
 * combination as Mono's X11 driver posts a message: a ClientMessage of type
 * _SWF_PostMessageAtom whose data holds hwnd, message, wParam and lParam.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <xcb/xcb.h>
#include <X11/keysym.h>

typedef int BOOL;

#define WM_HOTKEY 0x0312
#define MAX_HOTKEYS 128
#define POST_ATOM "_SWF_PostMessageAtom"

/* One registration per (window, id) and per key combination. */
static struct { uintptr_t hwnd; int id; unsigned mods, vk; xcb_keycode_t keycode; uint16_t xmods; int used; } hotkeys[MAX_HOTKEYS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static xcb_connection_t *conn;
static xcb_window_t root;
static xcb_atom_t post_atom;
/* The lock states each combination is grabbed in: none, Caps Lock, Num Lock, both. */
static uint16_t locks[4];

/* The X keysym of a Windows virtual key, or 0 when it has none. */
static xcb_keysym_t vk_keysym(unsigned vk)
{
    static const struct { unsigned vk; xcb_keysym_t sym; } keys[] = {
        { 0x08, XK_BackSpace }, { 0x09, XK_Tab }, { 0x0D, XK_Return }, { 0x13, XK_Pause },
        { 0x14, XK_Caps_Lock }, { 0x1B, XK_Escape }, { 0x20, XK_space }, { 0x21, XK_Prior },
        { 0x22, XK_Next }, { 0x23, XK_End }, { 0x24, XK_Home }, { 0x25, XK_Left }, { 0x26, XK_Up },
        { 0x27, XK_Right }, { 0x28, XK_Down }, { 0x2C, XK_Print }, { 0x2D, XK_Insert },
        { 0x2E, XK_Delete }, { 0x6A, XK_KP_Multiply }, { 0x6B, XK_KP_Add }, { 0x6D, XK_KP_Subtract },
        { 0x6E, XK_KP_Decimal }, { 0x6F, XK_KP_Divide }, { 0x90, XK_Num_Lock }, { 0x91, XK_Scroll_Lock },
        { 0xBA, XK_semicolon }, { 0xBB, XK_equal }, { 0xBC, XK_comma }, { 0xBD, XK_minus },
        { 0xBE, XK_period }, { 0xBF, XK_slash }, { 0xC0, XK_grave }, { 0xDB, XK_bracketleft },
        { 0xDC, XK_backslash }, { 0xDD, XK_bracketright }, { 0xDE, XK_apostrophe },
    };
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 0x60 && vk <= 0x69)
        return XK_KP_0 + (vk - 0x60);
    if (vk >= 0x70 && vk <= 0x87)
        return XK_F1 + (vk - 0x70);
    for (unsigned i = 0; i < sizeof keys / sizeof keys[0]; i++)
        if (keys[i].vk == vk)
            return keys[i].sym;
    return 0;
}

/* The keycode that carries the keysym on the display's keyboard, or 0. */
static xcb_keycode_t keysym_keycode(xcb_keysym_t sym)
{
    const xcb_setup_t *setup = xcb_get_setup(conn);
    int count = setup->max_keycode - setup->min_keycode + 1;
    xcb_get_keyboard_mapping_reply_t *map = xcb_get_keyboard_mapping_reply(conn,
        xcb_get_keyboard_mapping(conn, setup->min_keycode, count), NULL);
    xcb_keycode_t code = 0;
    if (!map)
        return 0;
    xcb_keysym_t *syms = xcb_get_keyboard_mapping_keysyms(map);
    for (int i = 0; i < count * map->keysyms_per_keycode && !code; i++)
        if (syms[i] == sym)
            code = setup->min_keycode + i / map->keysyms_per_keycode;
    free(map);
    return code;
}

/* The modifier mask a keycode sets (Num Lock's is usually Mod2), or 0. */
static uint16_t keycode_modifier(xcb_keycode_t code)
{
    xcb_get_modifier_mapping_reply_t *map = xcb_get_modifier_mapping_reply(conn, xcb_get_modifier_mapping(conn), NULL);
    uint16_t mask = 0;
    if (!map)
        return 0;
    xcb_keycode_t *codes = xcb_get_modifier_mapping_keycodes(map);
    for (int i = 0; i < 8 * map->keycodes_per_modifier && code && !mask; i++)
        if (codes[i] == code)
            mask = 1 << (i / map->keycodes_per_modifier);
    free(map);
    return mask;
}

/* Delivers each grabbed press as WM_HOTKEY to the window that registered it. */
static void *deliver(void *arg)
{
    xcb_generic_event_t *ev;
    while ((ev = xcb_wait_for_event(conn)) != NULL) {
        if ((ev->response_type & 0x7f) == XCB_KEY_PRESS) {
            xcb_key_press_event_t *key = (xcb_key_press_event_t *)ev;
            uint16_t state = key->state & 0xff & ~locks[3];
            pthread_mutex_lock(&lock);
            for (int i = 0; i < MAX_HOTKEYS; i++)
                if (hotkeys[i].used && hotkeys[i].keycode == key->detail && hotkeys[i].xmods == state) {
                    xcb_client_message_event_t msg;
                    memset(&msg, 0, sizeof msg);
                    msg.response_type = XCB_CLIENT_MESSAGE;
                    msg.format = 32;
                    msg.window = (xcb_window_t)hotkeys[i].hwnd;
                    msg.type = post_atom;
                    msg.data.data32[0] = (uint32_t)hotkeys[i].hwnd;
                    msg.data.data32[1] = WM_HOTKEY;
                    msg.data.data32[2] = (uint32_t)hotkeys[i].id;
                    msg.data.data32[3] = (hotkeys[i].mods & 0xffff) | (hotkeys[i].vk << 16);
                    xcb_send_event(conn, 0, msg.window, XCB_EVENT_MASK_NO_EVENT, (const char *)&msg);
                    xcb_flush(conn);
                }
            pthread_mutex_unlock(&lock);
        }
        free(ev);
    }
    return NULL;
}

/* Opens the connection and starts the delivering thread once; called with the lock held. */
static int connect_display(void)
{
    xcb_intern_atom_reply_t *atom;
    pthread_t t;
    if (conn)
        return 1;
    conn = xcb_connect(NULL, NULL);
    if (xcb_connection_has_error(conn)) {
        xcb_disconnect(conn);
        conn = NULL;
        return 0;
    }
    root = xcb_setup_roots_iterator(xcb_get_setup(conn)).data->root;
    atom = xcb_intern_atom_reply(conn, xcb_intern_atom(conn, 0, strlen(POST_ATOM), POST_ATOM), NULL);
    post_atom = atom ? atom->atom : 0;
    free(atom);
    locks[1] = XCB_MOD_MASK_LOCK;
    locks[2] = keycode_modifier(keysym_keycode(XK_Num_Lock));
    locks[3] = locks[1] | locks[2];
    if (pthread_create(&t, NULL, deliver, NULL) == 0)
        pthread_detach(t);
    return 1;
}

/* Releases the combination in the first n lock states. */
static void ungrab(xcb_keycode_t code, uint16_t xmods, int n)
{
    for (int i = 0; i < n; i++)
        xcb_ungrab_key(conn, code, root, xmods | locks[i]);
    xcb_flush(conn);
}

/* Grabs the combination in the four lock states; when one is held by another client, none. */
static int grab(xcb_keycode_t code, uint16_t xmods)
{
    for (int i = 0; i < 4; i++) {
        xcb_generic_error_t *e = xcb_request_check(conn, xcb_grab_key_checked(conn, 1, root, xmods | locks[i],
            code, XCB_GRAB_MODE_ASYNC, XCB_GRAB_MODE_ASYNC));
        if (e) {
            free(e);
            ungrab(code, xmods, i);
            return 0;
        }
    }
    return 1;
}

BOOL RegisterHotKey(uintptr_t hwnd, int id, unsigned mods, unsigned vk)
{
    int free_slot = -1, ok = 0;
    xcb_keysym_t sym = vk_keysym(vk);
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used) {
            if (free_slot < 0)
                free_slot = i;
        } else if ((hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) ||
                   (hotkeys[i].mods == mods && hotkeys[i].vk == vk)) {
            pthread_mutex_unlock(&lock);
            return 0;
        }
    }
    if (free_slot >= 0 && sym && connect_display()) {
        /* MOD_ALT, MOD_CONTROL, MOD_SHIFT and MOD_WIN are Mod1, Control, Shift and Mod4. */
        uint16_t xmods = (mods & 1 ? XCB_MOD_MASK_1 : 0) | (mods & 2 ? XCB_MOD_MASK_CONTROL : 0)
            | (mods & 4 ? XCB_MOD_MASK_SHIFT : 0) | (mods & 8 ? XCB_MOD_MASK_4 : 0);
        xcb_keycode_t code = keysym_keycode(sym);
        if (code && grab(code, xmods)) {
            hotkeys[free_slot].hwnd = hwnd;
            hotkeys[free_slot].id = id;
            hotkeys[free_slot].mods = mods;
            hotkeys[free_slot].vk = vk;
            hotkeys[free_slot].keycode = code;
            hotkeys[free_slot].xmods = xmods;
            hotkeys[free_slot].used = 1;
            ok = 1;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

BOOL UnregisterHotKey(uintptr_t hwnd, int id)
{
    BOOL ok = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOTKEYS && !ok; i++)
        if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            ungrab(hotkeys[i].keycode, hotkeys[i].xmods, 4);
            hotkeys[i].used = 0;
            ok = 1;
        }
    pthread_mutex_unlock(&lock);
    return ok;
}
