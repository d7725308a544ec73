/*
 * Stand-in for Windows' user32, which these machines lack, for the calls that domains' own logic
 * makes on the windows of stand-in hosts: GetWindowThreadProcessId, by which the SAP domain picks
 * the channel of a SAP GUI window while it records; RegisterWindowMessage, by which the Siebel
 * listener names the message it waits for; WindowFromPoint and GetWindow, by which the
 * PowerBuilder .NET proxies look for native windows under a point and below a control. No window
 * here is a Windows window, so the first answers as Windows does for a handle that names none
 * (thread 0, the process id untouched) and the last two find none (NULL). RegisterWindowMessage
 * gives each message name its own number from 0xC000 on, the same number
 * each time. Built as libuser32.so and libUser32.dll.so, the names Mono tries for "user32.dll" and
 * "User32.dll"; every other user32 call stays missing (EntryPointNotFoundException).
 */
#include <string.h>

struct point { int x, y; };

unsigned GetWindowThreadProcessId(void *hWnd, unsigned *processId)
{
	(void)hWnd;
	(void)processId;
	return 0;
}

void *WindowFromPoint(struct point point)
{
	(void)point;
	return 0;
}

void *GetWindow(void *hWnd, unsigned command)
{
	(void)hWnd;
	(void)command;
	return 0;
}

static char messages[256][128];
static int messageCount = 0;

unsigned RegisterWindowMessage(const char *name)
{
	for (int i = 0; i < messageCount; i++)
		if (strcmp(messages[i], name) == 0) return 0xC000 + i;
	if (messageCount == 256 || strlen(name) >= sizeof messages[0]) return 0;
	strcpy(messages[messageCount], name);
	return 0xC000 + messageCount++;
}
