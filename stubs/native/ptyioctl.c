/* Stand-in for the modem-control lines of a real serial port: an LD_PRELOAD shim that lets
 * Mono's SerialPort use a pty. A pty has no modem lines, so TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC
 * fail there with ENOTTY ("Inappropriate ioctl for device"); on a pty the shim answers them as
 * a port whose lines are all quiet (TIOCMGET gives 0) and leaves every other ioctl alone.
 *
 *   gcc -shared -fPIC -o libptyioctl.so ptyioctl.c -ldl
 *   LD_PRELOAD=$PWD/libptyioctl.so mono Program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <unistd.h>

typedef int (*ioctl_fn)(int, unsigned long, void *);

static int is_pty(int fd)
{
	char *name = ttyname(fd);
	return name != NULL && strncmp(name, "/dev/pts/", 9) == 0;
}

int ioctl(int fd, unsigned long request, ...)
{
	static ioctl_fn real_ioctl;
	va_list ap;
	void *arg;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (real_ioctl == NULL)
		real_ioctl = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");

	if (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC) {
		int rc = real_ioctl(fd, request, arg);
		if (rc == 0 || (errno != ENOTTY && errno != EINVAL) || !is_pty(fd))
			return rc;
		if (request == TIOCMGET && arg != NULL)
			*(int *)arg = 0;
		errno = 0;
		return 0;
	}
	return real_ioctl(fd, request, arg);
}
