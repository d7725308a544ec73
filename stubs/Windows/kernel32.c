/*
 * Stand-in for Windows' kernel32, which these machines lack, in the process snapshot that the
 * Siebel proxies' focus step walks to find the process they run in and its parent:
 * CreateToolhelp32Snapshot, Process32First and Process32Next. The snapshot is this machine's
 * real process table (/proc): each process's id, its parent's id and its program name, in the
 * process entry as the Siebel proxy declares it. As on Windows, the snapshot is taken when it is
 * made, Process32First gives its first entry and Process32Next the next, and both answer false
 * when there is none (or the entry's size is too small). Built as libkernel32.so; the Siebel
 * assembly's config maps these three entries to it, since Mono keeps kernel32.dll for itself.
 */
#include <ctype.h>
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

struct processEntry {
	unsigned dwSize;
	unsigned cntUsage;
	unsigned th32ProcessID;
	uintptr_t th32DefaultHeapID;
	unsigned th32ModuleID;
	unsigned cntThreads;
	unsigned th32ParentProcessID;
	int pcPriClassBase;
	unsigned dwFlags;
	char szExeFile[260];
};

struct snapshot {
	int count, next;
	struct processEntry *entries;
};

#define TH32CS_SNAPPROCESS 2

void *CreateToolhelp32Snapshot(unsigned flags, unsigned processId)
{
	(void)processId;
	DIR *proc = (flags & TH32CS_SNAPPROCESS) ? opendir("/proc") : NULL;
	if (proc == NULL) return (void *)-1; /* INVALID_HANDLE_VALUE */
	struct snapshot *snapshot = calloc(1, sizeof *snapshot);
	int size = 0;
	struct dirent *d;
	while ((d = readdir(proc)) != NULL) {
		if (!isdigit((unsigned char)d->d_name[0])) continue;
		char path[300], line[512];
		snprintf(path, sizeof path, "/proc/%s/stat", d->d_name);
		FILE *f = fopen(path, "r");
		if (f == NULL) continue;
		char *read = fgets(line, sizeof line, f);
		fclose(f);
		/* pid (name) state ppid ...: the name may hold spaces and parentheses, so it ends at the last ')' */
		char *open = read ? strchr(line, '(') : NULL, *close = read ? strrchr(line, ')') : NULL;
		unsigned parent;
		if (open == NULL || close == NULL || sscanf(close + 1, " %*c %u", &parent) != 1) continue;
		if (snapshot->count == size)
			snapshot->entries = realloc(snapshot->entries, (size = size * 2 + 64) * sizeof *snapshot->entries);
		struct processEntry *e = &snapshot->entries[snapshot->count++];
		memset(e, 0, sizeof *e);
		e->dwSize = sizeof *e;
		e->th32ProcessID = (unsigned)atoi(d->d_name);
		e->th32ParentProcessID = parent;
		int length = (int)(close - open - 1);
		if (length >= (int)sizeof e->szExeFile) length = sizeof e->szExeFile - 1;
		memcpy(e->szExeFile, open + 1, length);
	}
	closedir(proc);
	return snapshot;
}

static int Give(void *hSnapshot, struct processEntry *entry)
{
	struct snapshot *snapshot = hSnapshot;
	if (snapshot == NULL || snapshot == (void *)-1 || entry->dwSize < sizeof *entry || snapshot->next >= snapshot->count) return 0;
	*entry = snapshot->entries[snapshot->next++];
	return 1;
}

int Process32First(void *hSnapshot, struct processEntry *entry)
{
	if (hSnapshot != NULL && hSnapshot != (void *)-1) ((struct snapshot *)hSnapshot)->next = 0;
	return Give(hSnapshot, entry);
}

int Process32Next(void *hSnapshot, struct processEntry *entry)
{
	return Give(hSnapshot, entry);
}
