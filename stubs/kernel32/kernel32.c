/* Stand-in for Windows' Kernel32 SetConsoleCtrlHandler, which Mono on Linux has no library for:
   the console's handler is accepted and never called. */
int SetConsoleCtrlHandler(void *handler, int add)
{
    (void)handler;
    (void)add;
    return 1;
}
