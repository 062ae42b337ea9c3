/* Stand-in for the native engine library (AngelicaMobile): what its parts share. */
#ifndef NATIVE_H
#define NATIVE_H
#define EXPORT __attribute__((visibility("default")))

/* Logs through the delegate given to SetLogFunc (levels: 1 log, 2 warning, 3 error). */
void native_log(int level, const char *fmt, ...);
#endif
