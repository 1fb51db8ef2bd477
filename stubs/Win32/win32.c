/*
 * Stand-in for the Windows system libraries (advapi32, kernel32, user32) that the program calls
 * through DllImport and that Mono does not emulate. The program's config maps those calls here
 * (<dllmap> in App.config); only the functions the code calls exist.
 * Windows sign-in (LogonUser) is a host service: this stand-in accepts the account that runs the
 * program, as a Windows workstation would for its signed-in user, and refuses every other name.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <pwd.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include <sys/sysinfo.h>
#include <sys/syscall.h>
#include <unistd.h>

/* advapi32 */
int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, intptr_t *token)
{
	struct passwd *pw = getpwuid(geteuid());
	(void)domain; (void)password; (void)type; (void)provider;
	if (user == NULL || pw == NULL || strcasecmp(user, pw->pw_name) != 0) {
		errno = 1326; /* ERROR_LOGON_FAILURE, read back through SetLastError/GetLastWin32Error */
		return 0;
	}
	*token = (intptr_t)geteuid() + 1;
	return 1;
}

/* kernel32 */
int CloseHandle(intptr_t handle) { return handle != 0; }
int AttachConsole(int processId) { (void)processId; return isatty(1); }
intptr_t GetCurrentProcess(void) { return -1; }
int IsWow64Process(intptr_t process, int *wow64) { (void)process; *wow64 = 0; return 1; }
unsigned int GetCurrentThreadId(void) { return (unsigned int)syscall(SYS_gettid); }

typedef struct {
	uint32_t dwLength, dwMemoryLoad;
	uint64_t ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile, ullTotalVirtual, ullAvailVirtual, ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

int GlobalMemoryStatusEx(MEMORYSTATUSEX *status)
{
	struct sysinfo si;
	if (sysinfo(&si) != 0)
		return 0;
	status->ullTotalPhys = (uint64_t)si.totalram * si.mem_unit;
	status->ullAvailPhys = (uint64_t)si.freeram * si.mem_unit;
	status->ullTotalPageFile = status->ullTotalPhys + (uint64_t)si.totalswap * si.mem_unit;
	status->ullAvailPageFile = status->ullAvailPhys + (uint64_t)si.freeswap * si.mem_unit;
	status->ullTotalVirtual = status->ullTotalPageFile;
	status->ullAvailVirtual = status->ullAvailPageFile;
	status->ullAvailExtendedVirtual = 0;
	status->dwMemoryLoad = status->ullTotalPhys ? (uint32_t)(100 - status->ullAvailPhys * 100 / status->ullTotalPhys) : 0;
	return 1;
}

/* user32: the message-box hook of CMessageBox. Mono's message box is managed code that no hook
   reaches, so the hook is accepted and never called; the box keeps its own button captions. */
int SetWindowsHookEx(int idHook, void *proc, intptr_t instance, int threadId) { (void)proc; (void)instance; (void)threadId; return idHook; }
int UnhookWindowsHookEx(int hook) { (void)hook; return 1; }
int CallNextHookEx(int hook, int code, intptr_t wParam, intptr_t lParam) { (void)hook; (void)code; (void)wParam; (void)lParam; return 0; }
int SetDlgItemText(intptr_t hwnd, int id, const char *text) { (void)hwnd; (void)id; (void)text; return 0; }
