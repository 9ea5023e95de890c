/* Stands in for STUTabletCore.dll, the native driver library of the STU signature tablet that
 * 012's STUTabletControl calls through P/Invoke. It holds one simulated, always plugged-in tablet:
 * ConnectByUid connects it, GetCapabilities reports a 10000 x 6000 sensor over an 800 x 480
 * screen with 1023 pressure levels, the screen, pen and backlight settings are kept and read
 * back. While capturing, the extra export stu_feed_pen (not in the real library) hands a point
 * to the registered pen callback, as the driver does for each pen sample.
 * Build: gcc -shared -fPIC -o libSTUTabletCore.so stutabletcore.c */
#include <stdint.h>

typedef struct { int x, y, press, sw, time; } PEN;
typedef struct { int got_capabilities, max_x, max_y, max_press, lcd_width, lcd_height; } CAPS;
typedef struct { int width, colour; } PENPROPS;
typedef struct { int vendorid, productid, uid; } WACOMTABLET;
typedef int (*pen_callback)(PEN);

static int connected, capturing, zero_pressure, clear_colour = 65535, backlight = 2, inking, timecount;
static PENPROPS pen = { 1, 0 };
static uint64_t uid = 0x1234;
static pen_callback callback;
static WACOMTABLET tablets[10] = { { 0x056a, 0x00a2, 0x1234 } };

int ConnectByUid(int h, int port, int device_id, uint64_t device_uid) { connected = 1; return 1; }
int Connect(int h, int port) { connected = 1; return 1; }
int isConnected(void) { return connected; }
int Disconnect(void) { connected = capturing = 0; return 0; }
CAPS GetCapabilities(void) { CAPS caps = { connected, 10000, 6000, 1023, 800, 480 }; return caps; }
uint64_t GetUID(void) { return uid; }
uint64_t SetUID(const char *text) { uid = 0; while (*text >= '0' && *text <= '9') uid = uid * 10 + (uint64_t)(*text++ - '0'); return uid; }
const char *GetModelNumber(void) { return connected ? "STU-500 (stand-in)" : 0; }
WACOMTABLET *listDevices(int h, int port, int device_id) { return tablets; }

int BeginCapture(int zero) { if (!connected) return 0; capturing = 1; zero_pressure = zero; return 1; }
int EndCapture(void) { int was = capturing; capturing = 0; return connected && was; }
void onCDllCallback(pen_callback cb) { callback = cb; }

int ClearScreen(void) { return connected; }
int SetClearScreenColour(int colour) { clear_colour = colour; return connected; }
int GetClearScreenColour(void) { return clear_colour; }
int SetPenProperties(int width, int colour) { pen.width = width; pen.colour = colour; return connected; }
PENPROPS GetPenProperties(void) { return pen; }
int SetBacklightBrightness(int brightness) { backlight = brightness; return connected; }
int GetBacklightBrightness(void) { return backlight; }
int setImage(const char *path) { return connected && path && *path; }
int setnoZImage(int len, const unsigned char *data) { return connected && len > 0; }
int setInkingMode(int mode) { inking = mode; return connected; }
int enableTimecount(void) { timecount = 1; return connected; }
int disableTimecount(void) { timecount = 0; return connected; }
int setHandwritingArea(unsigned lx, unsigned ly, unsigned rx, unsigned ry) { return connected && lx < rx && ly < ry; }

/* Test hook: one pen sample, given to the callback while capturing (points of zero pressure only
 * when the capture asked for them). Returns 1 if the callback got it. */
int stu_feed_pen(int x, int y, int press, int time)
{
    PEN sample = { x, y, press, 0, time };
    if (!capturing || !callback || (press == 0 && !zero_pressure))
        return 0;
    callback(sample);
    return 1;
}
