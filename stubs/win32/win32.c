/* Stand-in for the two Win32 calls that the installer and the uninstaller make, kernel32's
   GetConsoleWindow and user32's ShowWindow, which Mono lacks off Windows. Each program's App.config
   maps both DLLs here: there is no console window to find, and nothing to show or hide. */

void *GetConsoleWindow(void)
{
    return 0;
}

int ShowWindow(void *hWnd, int nCmdShow)
{
    (void)hWnd;
    (void)nCmdShow;
    return 0;
}
