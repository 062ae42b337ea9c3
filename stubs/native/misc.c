/* Stand-in for the native engine library (AngelicaMobile): SetLogFunc (CppLog.cs) and
   IsSupportsIPv6 (NativePlatformMethod.cs). */
#include <stdarg.h>
#include <stdio.h>
#include <arpa/inet.h>
#include "native.h"

typedef void (*LogFunc)(int level, const char *text, int len);
static LogFunc s_log;

EXPORT int SetLogFunc(LogFunc cb)
{
    s_log = cb;
    return 1;
}

void native_log(int level, const char *fmt, ...)
{
    char buf[1024];
    va_list ap;
    va_start(ap, fmt);
    int n = vsnprintf(buf, sizeof buf, fmt, ap);
    va_end(ap);
    if (n >= (int)sizeof buf)
        n = sizeof buf - 1;
    if (s_log)
        s_log(level, buf, n);
}

/* True when the address given is an IPv6 address. */
EXPORT int IsSupportsIPv6(const char *str)
{
    unsigned char addr[16];
    return str != NULL && inet_pton(AF_INET6, str, addr) == 1;
}
