/*
 * Part of the scale stand-in (scale.py): a pseudo-terminal has no modem lines, so the DTR/RTS
 * ioctls that Mono's SerialPort.Open makes fail on it with ENOTTY. Loaded with LD_PRELOAD, this
 * lets those four calls succeed on a terminal that lacks the lines, as on a port with nothing
 * wired to them; every other call goes to the real ioctl. Built by ReadWeight.csproj.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *argument;
    int result;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, argument);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET)) {
        if (request == TIOCMGET)
            *(int *)argument = 0;
        return 0;
    }
    return result;
}
