/* Stand-in for SiUSBXp.dll, the library of the CP210x USB-to-UART bridge (1110 heads) that
 * Telsadex' Cp210xCom and RenlaTia's cZEUSBCP210xIO call through the SiUSBXp.SIUSBXP imports, and for the
 * two kernel32 calls used with its overlapped reads (CloseHandle, WaitForSingleObject). No bridge
 * can be attached here: the one "bridge" is the pty named by the environment variable
 * HEAD_CP210X_PORT (a head stand-in runs on its other end); bytes pass to and from it unchanged.
 * With the variable unset or the pty gone the library lists 0 devices. Vid/pid of the bridge:
 * HEAD_CP210X_VID / HEAD_CP210X_PID (hex, default 1781 / 07F9).
 *
 *   gcc -shared -fPIC -o libSiUSBXp.so SiUSBXp.c
 */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define SI_SUCCESS 0x00
#define SI_DEVICE_NOT_FOUND 0xFF
#define SI_INVALID_HANDLE 0x01
#define SI_READ_ERROR 0x02
#define SI_WRITE_ERROR 0x04
#define SI_READ_TIMED_OUT 0x0D
#define SI_RX_QUEUE_READY 0x02
#define WAIT_TIMEOUT 258

typedef struct {
	int fd;
} bridge;

static unsigned int read_timeout = 1000;
static unsigned int write_timeout = 1000;

static const char *port(void)
{
	const char *p = getenv("HEAD_CP210X_PORT");
	return (p != NULL && *p != '\0' && access(p, F_OK) == 0) ? p : NULL;
}

static unsigned short env_hex(const char *name, unsigned short dflt)
{
	const char *v = getenv(name);
	return (v != NULL && *v != '\0') ? (unsigned short)strtoul(v, NULL, 16) : dflt;
}

int SI_GetNumDevices(unsigned int *numDevices)
{
	*numDevices = port() != NULL ? 1 : 0;
	return SI_SUCCESS;
}

/* dwFlags: 0 product name, 1 serial, 2 device path, 3 VID, 4 PID (hex text) */
int SI_GetProductString(unsigned int deviceNum, char *deviceString, unsigned int flags)
{
	unsigned short vid = env_hex("HEAD_CP210X_VID", 0x1781), pid = env_hex("HEAD_CP210X_PID", 0x07F9);

	if (port() == NULL || deviceNum != 0)
		return SI_DEVICE_NOT_FOUND;
	switch (flags) {
	case 1: strcpy(deviceString, "0001"); break;
	case 2: sprintf(deviceString, "\\\\?\\usb#vid_%04x&pid_%04x#0001#{a5dcbf10-6530-11d2-901f-00c04fb951ed}", vid, pid); break;
	case 3: sprintf(deviceString, "%04X", vid); break;
	case 4: sprintf(deviceString, "%04X", pid); break;
	default: strcpy(deviceString, "CP210x USB to UART Bridge Controller"); break;
	}
	return SI_SUCCESS;
}

int SI_Open(unsigned int deviceNum, void **handle)
{
	bridge *b;
	int fd;
	struct termios t;

	if (port() == NULL || deviceNum != 0)
		return SI_DEVICE_NOT_FOUND;
	fd = open(port(), O_RDWR | O_NOCTTY);
	if (fd < 0)
		return SI_DEVICE_NOT_FOUND;
	if (tcgetattr(fd, &t) == 0) {
		cfmakeraw(&t);
		tcsetattr(fd, TCSANOW, &t);
	}
	b = calloc(1, sizeof(bridge));
	b->fd = fd;
	*handle = b;
	return SI_SUCCESS;
}

int SI_Close(void *handle)
{
	bridge *b = handle;
	if (b == NULL)
		return SI_INVALID_HANDLE;
	close(b->fd);
	free(b);
	return SI_SUCCESS;
}

static long now_ms(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec * 1000L + ts.tv_nsec / 1000000L;
}

int SI_Read(void *handle, unsigned char *buffer, unsigned int bytesToRead, unsigned int *bytesReturned, void *overlapped)
{
	bridge *b = handle;
	long end;
	unsigned int got = 0;

	if (b == NULL)
		return SI_INVALID_HANDLE;
	end = now_ms() + read_timeout;
	while (got < bytesToRead) {
		struct pollfd p = { b->fd, POLLIN, 0 };
		long left = end - now_ms();
		ssize_t n;
		if (left <= 0 || poll(&p, 1, (int)left) <= 0)
			break;
		n = read(b->fd, buffer + got, bytesToRead - got);
		if (n < 0 && errno != EAGAIN && errno != EINTR) {
			*bytesReturned = got;
			return SI_READ_ERROR;
		}
		if (n > 0)
			got += (unsigned int)n;
	}
	*bytesReturned = got;
	return got == bytesToRead ? SI_SUCCESS : SI_READ_TIMED_OUT;
}

int SI_Write(void *handle, unsigned char *buffer, unsigned int bytesToWrite, unsigned int *bytesWritten, void *overlapped)
{
	bridge *b = handle;
	unsigned int done = 0;

	if (b == NULL)
		return SI_INVALID_HANDLE;
	while (done < bytesToWrite) {
		ssize_t n = write(b->fd, buffer + done, bytesToWrite - done);
		if (n <= 0) {
			*bytesWritten = done;
			return SI_WRITE_ERROR;
		}
		done += (unsigned int)n;
	}
	*bytesWritten = done;
	return SI_SUCCESS;
}

int SI_CancelIo(void *handle)
{
	return handle != NULL ? SI_SUCCESS : SI_INVALID_HANDLE;
}

int SI_FlushBuffers(void *handle, unsigned char flushTransmit, unsigned char flushReceive)
{
	bridge *b = handle;
	if (b == NULL)
		return SI_INVALID_HANDLE;
	if (flushReceive)
		tcflush(b->fd, TCIFLUSH);
	return SI_SUCCESS;
}

int SI_SetTimeouts(unsigned int readTimeout, unsigned int writeTimeout)
{
	read_timeout = readTimeout;
	write_timeout = writeTimeout;
	return SI_SUCCESS;
}

/* queueStatus: 0 empty, 2 ready; the callers poll this in a loop, so an empty queue waits 1 ms */
int SI_CheckRXQueue(void *handle, unsigned int *numBytesInQueue, unsigned int *queueStatus)
{
	bridge *b = handle;
	int n = 0;

	if (b == NULL)
		return SI_INVALID_HANDLE;
	if (ioctl(b->fd, FIONREAD, &n) != 0)
		n = 0;
	if (n == 0)
		usleep(1000);
	*numBytesInQueue = (unsigned int)n;
	*queueStatus = n > 0 ? SI_RX_QUEUE_READY : 0;
	return SI_SUCCESS;
}

int SI_SetBaudRate(void *handle, unsigned int baudRate)
{
	return handle != NULL ? SI_SUCCESS : SI_INVALID_HANDLE;
}

int SI_SetLineControl(void *handle, unsigned short lineControl)
{
	return handle != NULL ? SI_SUCCESS : SI_INVALID_HANDLE;
}

/* kernel32: the reads here are never overlapped, so there is no event to close or wait for */
int CloseHandle(void *object)
{
	return 1;
}

int WaitForSingleObject(void *object, int milliseconds)
{
	return WAIT_TIMEOUT;
}
