/* Stand-in for the modem lines of a real serial port: an LD_PRELOAD library for running the program
 * against the device stand-in on a pseudo-terminal. Mono's SerialPort sets DTR and RTS through the
 * TIOCM* ioctls, which a pseudo-terminal refuses with ENOTTY, so the port never opens. Where those
 * calls fail with ENOTTY this reports success; every other call goes through unchanged.
 * Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
        return 0;
    return ret;
}
