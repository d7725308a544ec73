/*
 * Stand-in for Windows' user32, which these machines lack, for the one call that a domain's own
 * logic makes on a window of a stand-in host: GetWindowThreadProcessId, by which the SAP domain
 * picks the channel of a SAP GUI window while it records. No window here is a Windows window, so
 * it answers as Windows does for a handle that names none: thread 0, the process id untouched.
 * Built as libuser32.so, the name Mono tries for "user32.dll"; every other user32 call stays
 * missing (EntryPointNotFoundException).
 */
unsigned GetWindowThreadProcessId(void *hWnd, unsigned *processId)
{
	(void)hWnd;
	(void)processId;
	return 0;
}
