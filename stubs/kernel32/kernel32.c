/* Stands in for Windows' kernel32.dll GetTickCount under Mono on Linux (used by TorriVo's CrashReporter):
   milliseconds since boot, wrapping at 32 bits. Build: gcc -shared -fPIC -o libkernel32.so kernel32.c */
#include <time.h>

unsigned int GetTickCount(void)
{
    struct timespec ts;
    if (clock_gettime(CLOCK_BOOTTIME, &ts) != 0)
        clock_gettime(CLOCK_MONOTONIC, &ts);
    return (unsigned int)((unsigned long long)ts.tv_sec * 1000ULL + (unsigned long long)ts.tv_nsec / 1000000ULL);
}
