/*
 * Stand-in for the Windows API (user32, kernel32, powrprof) that Syriren calls through P/Invoke.
 * Built by the build into libwin32stub.so beside Syriren.exe; Syriren.exe.config maps the DLL
 * names to it with Mono's dllmap, so the program's declarations stay as written.
 * - Window calls work on X11 windows (Mono's window handles are X window ids). A handle that is
 *   no window on the display answers as Windows does for a vanished window: 0 / FALSE with
 *   ERROR_INVALID_WINDOW_HANDLE (Mono takes errno as the last error).
 * - Suspend, hibernate and wake timers are reported on stderr and returned as done; the machine
 *   is not touched. Suspend and hibernate are always allowed.
 */
#include <dlfcn.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef int BOOL;
typedef unsigned char BOOLEAN;
typedef unsigned long XID;

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define WM_CLOSE 0x10
#define ES_CONTINUOUS 0x80000000u

/* ---- X11, loaded at first use so that the library needs no X headers to build ---- */

typedef struct { /* XWindowAttributes as laid out by Xlib */
	int x, y, width, height, border_width, depth;
	void *visual; XID root; int c_class, bit_gravity, win_gravity, backing_store;
	unsigned long backing_planes, backing_pixel; BOOL save_under; XID colormap;
	BOOL map_installed; int map_state; long all_event_masks, your_event_mask, do_not_propagate_mask;
	BOOL override_redirect; void *screen;
} XWinAttr;

typedef struct { /* XClientMessageEvent, padded to the size of an XEvent */
	int type; unsigned long serial; BOOL send_event; void *display; XID window;
	XID message_type; int format; long data[5]; long pad[12];
} XClientMsg;

static void *dpy;
static struct {
	void *(*OpenDisplay)(const char *);
	void *(*SetErrorHandler)(int (*)(void *, void *));
	XID (*DefaultRootWindow)(void *);
	int (*DefaultScreen)(void *);
	int (*DisplayWidth)(void *, int);
	int (*DisplayHeight)(void *, int);
	int (*QueryTree)(void *, XID, XID *, XID *, XID **, unsigned int *);
	int (*Free)(void *);
	int (*FetchName)(void *, XID, char **);
	int (*GetClassHint)(void *, XID, char **);
	int (*GetWindowAttributes)(void *, XID, XWinAttr *);
	int (*GetWMProtocols)(void *, XID, XID **, int *);
	XID (*InternAtom)(void *, const char *, BOOL);
	int (*SendEvent)(void *, XID, BOOL, long, void *);
	int (*RaiseWindow)(void *, XID);
	int (*MapRaised)(void *, XID);
	int (*MapWindow)(void *, XID);
	int (*UnmapWindow)(void *, XID);
	int (*IconifyWindow)(void *, XID, int);
	int (*MoveResizeWindow)(void *, XID, int, int, unsigned int, unsigned int);
	int (*SetInputFocus)(void *, XID, int, unsigned long);
	int (*Sync)(void *, BOOL);
} X;
static int (*prev_error_handler)(void *, void *);

/* A window that vanishes while it is looked at must not end the process. */
static int on_x_error(void *d, void *ev)
{
	if (d == dpy || !prev_error_handler)
		return 0;
	return prev_error_handler(d, ev);
}

static int x_open(void)
{
	static int tried;
	void *lib;
	if (tried)
		return dpy != NULL;
	tried = 1;
	if (!(lib = dlopen("libX11.so.6", RTLD_NOW | RTLD_GLOBAL)))
		return 0;
#define SYM(n) if (!(*(void **)&X.n = dlsym(lib, "X" #n))) return 0
	SYM(OpenDisplay); SYM(SetErrorHandler); SYM(DefaultRootWindow); SYM(DefaultScreen);
	SYM(DisplayWidth); SYM(DisplayHeight); SYM(QueryTree); SYM(Free); SYM(FetchName);
	SYM(GetClassHint); SYM(GetWindowAttributes); SYM(GetWMProtocols); SYM(InternAtom);
	SYM(SendEvent); SYM(RaiseWindow); SYM(MapRaised); SYM(MapWindow); SYM(UnmapWindow);
	SYM(IconifyWindow); SYM(MoveResizeWindow); SYM(SetInputFocus); SYM(Sync);
#undef SYM
	if (!(dpy = X.OpenDisplay(NULL)))
		return 0;
	prev_error_handler = (int (*)(void *, void *))X.SetErrorHandler(on_x_error);
	return 1;
}

/* Looks for hwnd in the window tree below w; fills path[0..depth] from w down to hwnd. */
static int x_find(XID w, XID hwnd, XID *path, int depth)
{
	XID root, parent, *kids = NULL;
	unsigned int n, i;
	int found = 0;
	path[depth] = w;
	if (w == hwnd)
		return depth + 1;
	if (depth >= 31 || !X.QueryTree(dpy, w, &root, &parent, &kids, &n))
		return 0;
	for (i = 0; i < n && !found; i++)
		found = x_find(kids[i], hwnd, path, depth + 1);
	if (kids)
		X.Free(kids);
	return found;
}

/* The top-level window (child of the root) that holds hwnd, or 0 when hwnd is no window. */
static XID x_toplevel(XID hwnd, XID *path, int *len)
{
	if (hwnd == 0 || !x_open() || (*len = x_find(X.DefaultRootWindow(dpy), hwnd, path, 0)) < 2) {
		errno = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}
	return path[1];
}

static int x_mapped(XID w)
{
	XWinAttr a;
	return X.GetWindowAttributes(dpy, w, &a) && a.map_state != 0;
}

/* ---- user32 ---- */

static int x_matches(XID w, const char *cls, const char *title)
{
	char *name = NULL, *hint[2] = { NULL, NULL };
	int ok = 1;
	if (title) {
		ok = X.FetchName(dpy, w, &name) && name && strcmp(name, title) == 0;
		if (name)
			X.Free(name);
	}
	if (ok && cls) {
		ok = X.GetClassHint(dpy, w, hint) && hint[1] && strcmp(hint[1], cls) == 0;
		if (hint[0])
			X.Free(hint[0]);
		if (hint[1])
			X.Free(hint[1]);
	}
	return ok;
}

/* Searches the top-level windows (and the ones a window manager has framed) by class and title. */
void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
	XID root, parent, *kids = NULL, *sub, found = 0;
	unsigned int n, m, i, j;
	errno = 0;
	if (!x_open() || !X.QueryTree(dpy, X.DefaultRootWindow(dpy), &root, &parent, &kids, &n))
		return NULL;
	for (i = n; i-- > 0 && !found; ) {
		if (x_matches(kids[i], lpClassName, lpWindowName))
			found = kids[i];
		else if (X.QueryTree(dpy, kids[i], &root, &parent, &sub, &m)) {
			for (j = 0; j < m && !found; j++)
				if (x_matches(sub[j], lpClassName, lpWindowName))
					found = sub[j];
			if (sub)
				X.Free(sub);
		}
	}
	if (kids)
		X.Free(kids);
	return (void *)found;
}

/* WM_CLOSE becomes the ICCCM close request (WM_DELETE_WINDOW) to the window that accepts it. */
int SendMessage(int hWnd, int Msg, int wParam, int lParam)
{
	XID path[32], *protos;
	int len, i, k, n;
	XClientMsg ev;
	(void)wParam; (void)lParam;
	if (!x_toplevel((XID)(unsigned int)hWnd, path, &len))
		return 0;
	if (Msg != WM_CLOSE)
		return 0;
	XID del = X.InternAtom(dpy, "WM_DELETE_WINDOW", 0);
	for (i = 1; i < len; i++) {
		if (!X.GetWMProtocols(dpy, path[i], &protos, &n))
			continue;
		for (k = 0; k < n && protos[k] != del; k++)
			;
		X.Free(protos);
		if (k == n)
			continue;
		memset(&ev, 0, sizeof ev);
		ev.type = 33; /* ClientMessage */
		ev.window = path[i];
		ev.message_type = X.InternAtom(dpy, "WM_PROTOCOLS", 0);
		ev.format = 32;
		ev.data[0] = (long)del;
		X.SendEvent(dpy, path[i], 0, 0, &ev);
		X.Sync(dpy, 0);
		break;
	}
	return 0;
}

/* Returns nonzero when the window was visible before the call. */
int ShowWindow(int hwnd, int nCmdShow)
{
	XID path[32], top;
	int len, was;
	if (!(top = x_toplevel((XID)(unsigned int)hwnd, path, &len)))
		return 0;
	was = x_mapped(top);
	switch (nCmdShow) {
	case 0: /* SW_HIDE */
		X.UnmapWindow(dpy, top);
		break;
	case 2: case 6: case 7: case 11: /* SW_SHOWMINIMIZED, SW_MINIMIZE, SW_SHOWMINNOACTIVE, SW_FORCEMINIMIZE */
		X.IconifyWindow(dpy, top, X.DefaultScreen(dpy));
		break;
	case 3: /* SW_MAXIMIZE */
		X.MapRaised(dpy, top);
		X.MoveResizeWindow(dpy, top, 0, 0, X.DisplayWidth(dpy, X.DefaultScreen(dpy)),
			X.DisplayHeight(dpy, X.DefaultScreen(dpy)));
		break;
	default:
		X.MapWindow(dpy, top);
		break;
	}
	X.Sync(dpy, 0);
	return was;
}

BOOL SetForegroundWindow(void *hWnd)
{
	XID path[32], top;
	int len;
	if (!(top = x_toplevel((XID)hWnd, path, &len)))
		return 0;
	X.RaiseWindow(dpy, top);
	if (x_mapped(top))
		X.SetInputFocus(dpy, top, 2 /* RevertToParent */, 0 /* CurrentTime */);
	X.Sync(dpy, 0);
	return 1;
}

/* ---- kernel32 ---- */

static __thread unsigned int thread_exec_state = ES_CONTINUOUS;

/* Keeps the thread's continuous state and returns the previous one; nothing is kept awake. */
unsigned int SetThreadExecutionState(unsigned int esFlags)
{
	unsigned int prev = thread_exec_state;
	if (esFlags & ES_CONTINUOUS)
		thread_exec_state = esFlags;
	return prev;
}

typedef struct wtimer {
	struct wtimer *next;
	BOOL manual;
} wtimer;
static wtimer *timers;

void *CreateWaitableTimer(void *lpTimerAttributes, BOOL bManualReset, const char *lpTimerName)
{
	wtimer *t = calloc(1, sizeof *t);
	(void)lpTimerAttributes; (void)lpTimerName;
	t->manual = bManualReset;
	t->next = timers;
	timers = t;
	return t;
}

static wtimer **timer_slot(void *h)
{
	wtimer **p;
	for (p = &timers; *p && *p != h; p = &(*p)->next)
		;
	if (!*p)
		errno = ERROR_INVALID_HANDLE;
	return *p ? p : NULL;
}

/* pDueTime: negative = relative, in 100 ns units; positive = absolute FILETIME (UTC). */
BOOL SetWaitableTimer(void *hTimer, const long long *pDueTime, int lPeriod, void *pfnCompletionRoutine,
	void *lpArgToCompletionRoutine, BOOL fResume)
{
	time_t due;
	char when[32];
	(void)pfnCompletionRoutine; (void)lpArgToCompletionRoutine;
	if (!timer_slot(hTimer))
		return 0;
	due = *pDueTime < 0 ? time(NULL) + (time_t)(-*pDueTime / 10000000LL)
		: (time_t)(*pDueTime / 10000000LL - 11644473600LL);
	strftime(when, sizeof when, "%Y-%m-%d %H:%M:%S", localtime(&due));
	fprintf(stderr, "win32 stand-in: wake-up timer set for %s (period %d ms, resume %d); the machine is not programmed\n",
		when, lPeriod, fResume);
	return 1;
}

BOOL CancelWaitableTimer(void *hTimer)
{
	if (!timer_slot(hTimer))
		return 0;
	fprintf(stderr, "win32 stand-in: wake-up timer cancelled\n");
	return 1;
}

BOOL CloseHandle(void *hObject)
{
	wtimer **p = timer_slot(hObject), *t;
	if (!p)
		return 0;
	t = *p;
	*p = t->next;
	free(t);
	return 1;
}

/* ---- powrprof ---- */

/* Both are allowed: a suspend or hibernate is only reported (SetSuspendState below). */
BOOLEAN IsPwrSuspendAllowed(void)
{
	return 1;
}

BOOLEAN IsPwrHibernateAllowed(void)
{
	return 1;
}

BOOLEAN SetSuspendState(BOOLEAN bHibernate, BOOLEAN bForce, BOOLEAN bWakeupEventsDisabled)
{
	fprintf(stderr, "win32 stand-in: SetSuspendState: %s requested (force %d, wake events %s); reported only, the machine is not touched\n",
		bHibernate ? "hibernate" : "suspend", bForce, bWakeupEventsDisabled ? "off" : "on");
	return 1;
}
