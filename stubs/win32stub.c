/*
 * win32stub.c - a stand-in for Windows' user32.dll and imm32.dll under Mono on Linux.
 *
 * ChaseWord declares these Win32 functions with [DllImport("user32.dll")] / [DllImport("Imm32.dll")].
 * On Linux there is no user32 or imm32; the dllmap entries in App.config send those calls here.
 * It holds only the functions that the code declares, with the plainest working behaviour:
 * one caret whose state is recorded, the cursor display counter of ShowCursor, one locked window
 * for LockWindowUpdate, and an input method that has no composition. Built by ChaseWord.csproj
 * (target BuildWin32Stub) with gcc into libwin32stub.so beside the program.
 */
#include <stdint.h>
#include <stddef.h>

typedef int BOOL;
typedef void *HWND;
typedef void *HIMC;

/* ---- caret: one per thread queue in Windows, one here ---- */
static HWND caret_owner;
static int caret_exists, caret_width, caret_height, caret_x, caret_y, caret_hide_level;

BOOL CreateCaret(HWND hWnd, void *hBitmap, int nWidth, int nHeight)
{
    (void)hBitmap;
    caret_owner = hWnd;
    caret_exists = 1;
    caret_width = nWidth;
    caret_height = nHeight;
    caret_hide_level = 1;           /* a new caret is hidden until ShowCaret */
    return 1;
}

static int caret_owned_by(HWND hWnd)
{
    return caret_exists && (hWnd == NULL || hWnd == caret_owner);
}

BOOL ShowCaret(HWND hWnd)
{
    if (!caret_owned_by(hWnd)) return 0;
    if (caret_hide_level > 0) caret_hide_level--;
    return 1;
}

BOOL HideCaret(HWND hWnd)
{
    if (!caret_owned_by(hWnd)) return 0;
    caret_hide_level++;
    return 1;
}

BOOL SetCaretPos(int x, int y)
{
    if (!caret_exists) return 0;
    caret_x = x;
    caret_y = y;
    return 1;
}

BOOL DestroyCaret(void)
{
    if (!caret_exists) return 0;
    caret_exists = 0;
    caret_owner = NULL;
    return 1;
}

/* ---- cursor: a display counter, shown while it is >= 0 (0 when a mouse is present) ---- */
static int cursor_count;

int ShowCursor(BOOL bShow)
{
    return bShow ? ++cursor_count : --cursor_count;
}

BOOL SetCursorPos(int x, int y)
{
    (void)x; (void)y;               /* the pointer stays where it is */
    return 1;
}

/* ---- system settings: nothing to change here, reported as done ---- */
BOOL SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, intptr_t pvParam, unsigned int fWinIni)
{
    (void)uiAction; (void)uiParam; (void)pvParam; (void)fWinIni;
    return 1;
}

/* ---- window update lock: one window at a time; NULL releases it ---- */
static HWND locked_window;

BOOL LockWindowUpdate(HWND hWndLock)
{
    if (hWndLock == NULL) {
        locked_window = NULL;
        return 1;
    }
    if (locked_window != NULL) return 0;
    locked_window = hWndLock;
    return 1;
}

/* ---- input method: no input context, so never a composition string ---- */
HIMC ImmGetContext(HWND hWnd)
{
    (void)hWnd;
    return NULL;
}

BOOL ImmReleaseContext(HWND hWnd, HIMC hIMC)
{
    (void)hWnd;
    return hIMC != NULL;
}

int ImmGetCompositionStringW(HIMC hIMC, int dwIndex, void *lpBuf, int dwBufLen)
{
    (void)hIMC; (void)dwIndex; (void)lpBuf; (void)dwBufLen;
    return 0;
}
