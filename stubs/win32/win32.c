/* Stand-in for the Windows DLLs user32, shell32 and dwmapi, used only under
 * Mono on Linux (mapped by FSLib.Windows.dll.config). Not used on Windows. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <pthread.h>
#include <X11/Xlib.h>

#define DWM_E_COMPOSITIONDISABLED ((int32_t)0x80263001)

typedef struct { int left, top, right, bottom; } RECT;

static Display *dpy;
static pthread_mutex_t dpy_lock = PTHREAD_MUTEX_INITIALIZER;

static int logging(void)
{
	const char *v = getenv("WIN32_STUB_LOG");
	return v && *v;
}

/* UTF-16LE, zero-terminated, to a malloc'd UTF-8 string. */
static char *utf16_to_utf8(const uint16_t *s)
{
	size_t n = 0, o = 0;
	char *out;
	if (s)
		while (s[n])
			n++;
	out = malloc(3 * n + 1);
	if (!out)
		return NULL;
	for (size_t i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c <= 0xDBFF && i + 1 < n &&
		    s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF) {
			c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
			i++;
		} else if (c >= 0xD800 && c <= 0xDFFF) {
			c = 0xFFFD; /* lone surrogate */
		}
		if (c < 0x80) {
			out[o++] = c;
		} else if (c < 0x800) {
			out[o++] = 0xC0 | (c >> 6);
			out[o++] = 0x80 | (c & 0x3F);
		} else if (c < 0x10000) {
			out[o++] = 0xE0 | (c >> 12);
			out[o++] = 0x80 | ((c >> 6) & 0x3F);
			out[o++] = 0x80 | (c & 0x3F);
		} else {
			out[o++] = 0xF0 | (c >> 18);
			out[o++] = 0x80 | ((c >> 12) & 0x3F);
			out[o++] = 0x80 | ((c >> 6) & 0x3F);
			out[o++] = 0x80 | (c & 0x3F);
		}
	}
	out[o] = 0;
	return out;
}

/* ---- user32 ---- */

intptr_t SendMessage(void *hwnd, int msg, int wParam, intptr_t lParam)
{
	if (!logging())
		return 0;
	if (msg == 0x1501) {
		char *text = utf16_to_utf8((const uint16_t *)lParam);
		fprintf(stderr, "SendMessage hwnd=0x%lx msg=0x%x wParam=%d lParam=0x%lx text=\"%s\"\n",
			(unsigned long)(uintptr_t)hwnd, (unsigned)msg, wParam,
			(unsigned long)(uintptr_t)lParam, text ? text : "");
		free(text);
	} else {
		/* the int overload fills only the low 32 bits */
		fprintf(stderr, "SendMessage hwnd=0x%lx msg=0x%x wParam=%d lParam=0x%x\n",
			(unsigned long)(uintptr_t)hwnd, (unsigned)msg, wParam,
			(unsigned)(uint32_t)lParam);
	}
	fflush(stderr);
	return 0;
}

static int ignore_error(Display *d, XErrorEvent *e)
{
	return 0;
}

static Display *get_display(void)
{
	if (!dpy)
		dpy = XOpenDisplay(NULL);
	return dpy;
}

int GetClientRect(void *hwnd, RECT *rect)
{
	Window root;
	int x, y, ok = 0;
	unsigned int w, h, border, depth;

	pthread_mutex_lock(&dpy_lock);
	if (get_display()) {
		int (*old)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_error);
		ok = XGetGeometry(dpy, (Window)(uintptr_t)hwnd, &root, &x, &y,
				  &w, &h, &border, &depth);
		XSync(dpy, False);
		XSetErrorHandler(old);
	}
	pthread_mutex_unlock(&dpy_lock);
	if (!ok)
		return 0;
	rect->left = 0;
	rect->top = 0;
	rect->right = (int)w;
	rect->bottom = (int)h;
	return 1;
}

void *GetFocus(void)
{
	Window focus = None;
	int revert;

	pthread_mutex_lock(&dpy_lock);
	if (get_display())
		XGetInputFocus(dpy, &focus, &revert);
	pthread_mutex_unlock(&dpy_lock);
	if (focus == None || focus == PointerRoot)
		return NULL;
	return (void *)(uintptr_t)focus;
}

/* The library's MSG layout. */
typedef struct {
	void *hwnd;
	int message;
	intptr_t wParam, lParam;
	int time, pt_x, pt_y;
} MSG;

/* Hands the message to the window procedure of msg->hwnd. Under Mono that is the internal static
 * System.Windows.Forms.NativeWindow.WndProc(IntPtr, Msg, IntPtr, IntPtr), reached through the
 * embedding API that the mono executable exports. */
intptr_t DispatchMessage(MSG *msg)
{
	static void *(*runtime_invoke)(void *, void *, void **, void **);
	static void *(*object_unbox)(void *);
	static void *wndproc;
	void *args[4], *exc = NULL, *result;

	if (!wndproc) {
		void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
		void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
		void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
		void *image, *klass;

		runtime_invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
		object_unbox = dlsym(RTLD_DEFAULT, "mono_object_unbox");
		if (!image_loaded || !class_from_name || !method_from_name || !runtime_invoke || !object_unbox)
			return 0;
		image = image_loaded("System.Windows.Forms");
		klass = image ? class_from_name(image, "System.Windows.Forms", "NativeWindow") : NULL;
		wndproc = klass ? method_from_name(klass, "WndProc", 4) : NULL;
		if (!wndproc)
			return 0;
	}
	args[0] = &msg->hwnd;
	args[1] = &msg->message;
	args[2] = &msg->wParam;
	args[3] = &msg->lParam;
	result = runtime_invoke(wndproc, NULL, args, &exc);
	if (exc || !result)
		return 0;
	return *(intptr_t *)object_unbox(result);
}

int DestroyIcon(void *hIcon)
{
	return 1;
}

/* ---- shell32: answers as for a file without icon resources ---- */

static void log_icon_call(const char *name, const char *file, int index)
{
	if (logging()) {
		fprintf(stderr, "%s file=\"%s\" index=%d\n", name, file ? file : "", index);
		fflush(stderr);
	}
}

int ExtractIconExA(const char *file, int index, void **large, void **small, unsigned nIcons)
{
	log_icon_call("ExtractIconExA", file, index);
	return 0;
}

void *ExtractIconA(void *hInst, const char *file, int index)
{
	log_icon_call("ExtractIconA", file, index);
	return NULL;
}

/* ---- dwmapi: answers as with desktop composition turned off ---- */

/* Mono 6.8 ignores PreserveSig = false and passes no out pointer, reading the
 * returned S_OK (0) as FALSE, so nothing is written through the argument. */
int32_t DwmIsCompositionEnabled(int *enabled)
{
	return 0;
}

/* Every other import fails as it does without composition. */
int32_t DwmEnableBlurBehindWindow(void *hwnd, const void *blur) { return DWM_E_COMPOSITIONDISABLED; }
int32_t DwmExtendFrameIntoClientArea(void *hwnd, const void *margins) { return DWM_E_COMPOSITIONDISABLED; }
int32_t DwmEnableComposition(int enable) { return DWM_E_COMPOSITIONDISABLED; }
int32_t DwmGetColorizationColor(int *color, int *opaque) { return DWM_E_COMPOSITIONDISABLED; }
int32_t DwmRegisterThumbnail(void *dest, void *src, void **thumb) { return DWM_E_COMPOSITIONDISABLED; }
int32_t DwmUnregisterThumbnail(void *thumb) { return DWM_E_COMPOSITIONDISABLED; }
int32_t DwmUpdateThumbnailProperties(void *thumb, const void *props) { return DWM_E_COMPOSITIONDISABLED; }
int32_t DwmQueryThumbnailSourceSize(void *thumb, void *size) { return DWM_E_COMPOSITIONDISABLED; }
