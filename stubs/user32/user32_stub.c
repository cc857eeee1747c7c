/*
 * STAND-IN, not Microsoft's user32.dll: GetForegroundWindow, the user32 call that Main.OpenSimpleMiniPrompt
 * makes (FullScreenDetector) before it shows the prompt for a new process, for Mono on Linux. Mono loads it
 * in place of user32.dll next to the app (by the name it probes, libuser32.so). There are no Win32 windows
 * here, so no window is in the foreground: it answers NULL (FullScreenDetector then answers "not full screen").
 * AnimateWindow, the slide-in MiniPrompt's Load (FormSlideEffect) makes before it starts its countdown: the form
 * is already shown by WinForms, so it only answers success (TRUE).
 * FindWindowW, SrvRequestDispatcher.KillProcessByTitle's search for a blocked program's window (NativeMethods'
 * FindWindow, CharSet.Unicode): there are no Win32 windows here, so it finds none and answers NULL.
 * Every other user32 call still finds no entry point and takes the app's own error path.
 */
#include <stddef.h>

void *GetForegroundWindow(void)
{
    return NULL;
}

int AnimateWindow(void *hWnd, unsigned int dwTime, unsigned int dwFlags)
{
    return 1;
}

void *FindWindowW(const unsigned short *lpClassName, const unsigned short *lpWindowName)
{
    return NULL;
}
