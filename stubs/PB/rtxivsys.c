/*
 * Stand-in for the tool's native PowerBuilder helper rtxivsys.dll and the PowerBuilder
 * application whose controls it reaches, which can't be had here. It holds the DataWindows and
 * tab controls described in windows.txt (read from this library's folder) and answers the calls
 * that the PowerBuilder Win32 domain makes from them: Describe from a DataWindow's attributes, SaveAs by writing its
 * rows as tab-separated text (type 1) or DIF (type 6), and a tab strip's captions, selection and
 * hit test from its tabs, laid side by side from the window's origin. Built as librtxivsys.so,
 * the name Mono tries for "rtxivsys.dll".
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_ITEMS 256
#define MAX_LINE 4096

typedef struct { long handle; char *className; char *attrs[MAX_ITEMS]; int nAttrs; char *rows[MAX_ITEMS]; int nRows; } DataWindow;

static DataWindow windows[32];
static int nWindows = -1;

static char *copy(const char *s) { char *c = malloc(strlen(s) + 1); strcpy(c, s); return c; }

static void load(void)
{
	Dl_info info;
	char path[MAX_LINE], line[MAX_LINE];
	DataWindow *dw = NULL;
	nWindows = 0;
	if (!dladdr((void *)load, &info)) return;
	snprintf(path, sizeof path, "%s", info.dli_fname);
	char *slash = strrchr(path, '/');
	strcpy(slash ? slash + 1 : path, "windows.txt");
	FILE *f = fopen(path, "r");
	if (!f) return;
	while (fgets(line, sizeof line, f)) {
		line[strcspn(line, "\r\n")] = 0;
		if (line[0] == '#' || line[0] == 0) continue;
		if (strncmp(line, "window ", 7) == 0) {
			dw = &windows[nWindows++];
			char name[MAX_LINE] = "";
			sscanf(line + 7, "%ld %s", &dw->handle, name);
			dw->className = copy(name);
		} else if (dw && strncmp(line, "row ", 4) == 0) {
			dw->rows[dw->nRows++] = copy(line + 4);
		} else if (dw) {
			dw->attrs[dw->nAttrs++] = copy(line);
		}
	}
	fclose(f);
}

static DataWindow *find(long handle)
{
	if (nWindows < 0) load();
	for (int i = 0; i < nWindows; i++)
		if (windows[i].handle == handle) return &windows[i];
	return NULL;
}

/* The value of "<key> = <value>", keys compared without case; NULL when there is none. */
static const char *attribute(DataWindow *dw, const char *key)
{
	size_t n = strlen(key);
	for (int i = 0; dw && i < dw->nAttrs; i++)
		if (strncasecmp(dw->attrs[i], key, n) == 0 && strncmp(dw->attrs[i] + n, " = ", 3) == 0)
			return dw->attrs[i] + n + 3;
	return NULL;
}

static int isNumber(const char *s)
{
	char *end;
	if (*s == 0) return 0;
	strtod(s, &end);
	return *end == 0;
}

static void writeString(FILE *f, const char *s, size_t n)
{
	fputc('"', f);
	for (size_t i = 0; i < n; i++) { if (s[i] == '"') fputc('"', f); fputc(s[i], f); }
	fputs("\"\n", f);
}

static unsigned saveAs(DataWindow *dw, int type, const char *file, int headings)
{
	if (!dw || (type != 1 && type != 6)) return (unsigned)-1;
	FILE *f = fopen(file, "w");
	if (!f) return (unsigned)-1;
	int first = headings || type == 6 ? 0 : 1, columns = 1;
	for (const char *c = dw->rows[0]; dw->nRows && *c; c++) columns += *c == '\t';
	if (type == 6) {
		fprintf(f, "TABLE\n0,1\n\"\"\nVECTORS\n0,%d\n\"\"\nTUPLES\n0,%d\n\"\"\n", columns, dw->nRows - 1);
		const char *label = dw->rows[0];
		for (int c = 1; c <= columns; c++) {
			size_t n = strcspn(label, "\t");
			fprintf(f, "LABEL\n%d,0\n", c);
			writeString(f, label, n);
			label += n + (label[n] != 0);
		}
		fputs("DATA\n0,0\n\"\"\n", f);
		first = 1;
	}
	for (int r = first; r < dw->nRows; r++) {
		if (type == 1) { fprintf(f, "%s\n", dw->rows[r]); continue; }
		fputs("-1,0\nBOT\n", f);
		for (const char *cell = dw->rows[r]; ; ) {
			size_t n = strcspn(cell, "\t");
			char value[MAX_LINE];
			snprintf(value, sizeof value, "%.*s", (int)n, cell);
			if (isNumber(value)) fprintf(f, "0,%s\nV\n", value); else { fputs("1,0\n", f); writeString(f, value, n); }
			if (cell[n] == 0) break;
			cell += n + 1;
		}
	}
	if (type == 6) fputs("-1,0\nEOD\n", f);
	fclose(f);
	return 1;
}

unsigned PBN_Initialize(void) { find(0); return 1; }

unsigned PBN_DataWindowSaveAs(long hWnd, int type, const char *file, int headings)
{
	return saveAs(find(hWnd), type, file, headings);
}

/* A drop-down column's child DataWindow is named by the attribute "<column>.child". */
unsigned PBN_DataWindowGetChild(long hWnd, const char *name)
{
	char key[MAX_LINE];
	snprintf(key, sizeof key, "%s.child", name);
	const char *child = attribute(find(hWnd), key);
	return child ? (unsigned)atol(child) : 0;
}

unsigned PBN_DataWindowChildSaveAs(long hWnd, const char *name, int type, const char *file, int headings)
{
	return saveAs(find(PBN_DataWindowGetChild(hWnd, name)), type, file, headings);
}

/* Each space-separated request gets its attribute, "!" when the object has none, one a line. */
unsigned PBN_DataWindowDescribe(long hWnd, const char *in, char *out, unsigned max)
{
	DataWindow *dw = find(hWnd);
	char request[MAX_LINE], *save = NULL;
	size_t used = 0;
	snprintf(request, sizeof request, "%s", in);
	out[0] = 0;
	for (char *key = strtok_r(request, " ", &save); key; key = strtok_r(NULL, " ", &save)) {
		const char *value = attribute(dw, key);
		used += snprintf(out + used, used < max ? max - used : 0, "%s%s", used ? "\n" : "", value ? value : "!");
	}
	return dw ? 1 : (unsigned)-1;
}

unsigned PBN_ObjectClassName(long hWnd, char *out, unsigned max)
{
	DataWindow *dw = find(hWnd);
	snprintf(out, max, "%s", dw ? dw->className : "");
	return dw ? 1 : 0;
}

/* A tab strip's captions are its attribute "tabs", tab-separated; each tab is "tab.width" wide.
 * A negative index (no tab) has none. */
static const char *tab(long hWnd, int index, size_t *length)
{
	const char *caption = index < 0 ? NULL : attribute(find(hWnd), "tabs");
	for (int i = 0; caption && i < index; i++) {
		caption = strchr(caption, '\t');
		if (caption) caption++;
	}
	if (caption && length) *length = strcspn(caption, "\t");
	return caption;
}

int TabControlGetItemCount(long hWnd)
{
	int count = 0;
	while (tab(hWnd, count, NULL)) count++;
	return count;
}

unsigned TabControlGetItemText(long hWnd, int index, char *out, int max)
{
	size_t n = 0;
	const char *caption = tab(hWnd, index, &n);
	snprintf(out, max, "%.*s", (int)n, caption ? caption : "");
	return caption != NULL;
}

int TabControlGetCurSel(long hWnd)
{
	const char *selected = attribute(find(hWnd), "tabs.selected");
	return selected ? atoi(selected) : -1;
}

static int tabSize(long hWnd, const char *key)
{
	const char *size = attribute(find(hWnd), key);
	return size ? atoi(size) : 0;
}

int TabControlHitTest(long hWnd, int x, int y)
{
	int width = tabSize(hWnd, "tab.width");
	if (width <= 0 || x < 0 || y < 0 || y >= tabSize(hWnd, "tab.height")) return -1;
	return x / width < TabControlGetItemCount(hWnd) ? x / width : -1;
}

int TabControlGetItemCenter(long hWnd, int index, int *x, int *y)
{
	*x = index * tabSize(hWnd, "tab.width") + tabSize(hWnd, "tab.width") / 2;
	*y = tabSize(hWnd, "tab.height") / 2;
	return index >= 0 && index < TabControlGetItemCount(hWnd);
}
