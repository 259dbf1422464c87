/* Stand-in for Windows' user32.dll (stubs/win32): the calls that WindowHelper makes. No Windows
 * windows exist here, so EnumWindows lists none and the window calls report failure. */
typedef int (*EnumWindowsProc)(void *window, void *param);

int EnumWindows(EnumWindowsProc callback, void *param) { return 1; }
int GetWindowThreadProcessId(void *window, int *processId) { if (processId) *processId = 0; return 0; }
int GetWindowTextW(void *window, unsigned short *text, int maxCount) { if (text && maxCount > 0) text[0] = 0; return 0; }
void *GetWindow(void *window, unsigned command) { return 0; }
int ShowWindow(void *window, int command) { return 0; }
int SetForegroundWindow(void *window) { return 0; }
