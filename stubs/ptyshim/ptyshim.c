/* Stand-in for the modem lines of a real serial port: an LD_PRELOAD library for running the program
 * against the device stand-in on a pseudo-terminal. Mono's SerialPort sets DTR and RTS through the
 * TIOCM* ioctls, which a pseudo-terminal refuses with ENOTTY, so the port never opens. Where those
 * calls fail with ENOTTY this reports success. A pseudo-terminal also drops the parity bits (PARENB,
 * PARODD) from its settings, and glibc's tcsetattr, reading them back, then fails the whole call with
 * EINVAL although the rest was taken; where a call with PARENB set fails so, this reports success too.
 * Every other call goes through unchanged.
 * Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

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

int tcsetattr(int fd, int optional_actions, const struct termios *termios_p)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    int ret;

    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    ret = real_tcsetattr(fd, optional_actions, termios_p);
    if (ret == -1 && errno == EINVAL && (termios_p->c_cflag & PARENB))
        return 0;
    return ret;
}
