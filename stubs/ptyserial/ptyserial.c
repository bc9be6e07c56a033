/*
 * ptyserial: stand-in for a real RS-232 port under Linux/Mono (no device is attached).
 * A tiny LD_PRELOAD library that lets Mono's System.IO.Ports.SerialPort open a pseudo-terminal
 * (one end of a `socat pty,raw,echo=0,link=A pty,raw,echo=0,link=B` pair): the modem-line
 * ioctls TIOCMBIS/TIOCMBIC/TIOCMGET/TIOCMSET, which a pty refuses, succeed on a terminal.
 * Every other call, and every call that the kernel accepts, passes through unchanged.
 * Build: gcc -shared -fPIC -O2 -o libptyserial.so ptyserial.c -ldl
 * Use:   LD_PRELOAD=/path/libptyserial.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int ret, err;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	ret = real_ioctl(fd, request, arg);
	if (ret != -1)
		return ret;
	err = errno;
	if (request != TIOCMBIS && request != TIOCMBIC && request != TIOCMGET && request != TIOCMSET)
		return ret;
	if ((err != ENOTTY && err != EINVAL) || !isatty(fd)) {
		errno = err;
		return ret;
	}
	/* A pty has no modem lines: keep them in memory. */
	if (request == TIOCMGET)
		*(int *)arg = lines;
	else if (request == TIOCMSET)
		lines = *(int *)arg;
	else if (request == TIOCMBIS)
		lines |= *(int *)arg;
	else
		lines &= ~*(int *)arg;
	return 0;
}
