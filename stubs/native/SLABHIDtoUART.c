/* Stand-in for SLABHIDtoUART.dll, the library of the CP2110 USB HID-to-UART bridge that RenlaTia's
 * cZECP2110IO (SLAB_HID_TO_UART.CP2110_DLL) and Telsadex' Cp2110Com call. No bridge can be attached
 * here: the one "bridge" is the pty named by the environment variable HEAD_CP2110_PORT (a head
 * stand-in runs on its other end); bytes pass to and from it unchanged. With the variable unset
 * or the pty gone the library lists 0 devices. The bridge answers to pid HEAD_CP2110_PID (hex,
 * default 07F8) and to each vid in HEAD_CP2110_VID (hex, comma-separated, default "1771,1781": RenlaTia
 * looks for 1771, Telsadex for 1781); release number 0x0100.
 *
 *   gcc -shared -fPIC -o libSLABHIDtoUART.so SLABHIDtoUART.c
 */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define HID_UART_SUCCESS 0x00
#define HID_UART_DEVICE_NOT_FOUND 0x01
#define HID_UART_INVALID_HANDLE 0x02
#define HID_UART_INVALID_PARAMETER 0x04
#define HID_UART_READ_ERROR 0x10
#define HID_UART_WRITE_ERROR 0x11
#define HID_UART_READ_TIMED_OUT 0x12

typedef struct {
	int fd;
	unsigned short vid;
	unsigned int read_timeout;
	unsigned int write_timeout;
} bridge;

static const char *port(void)
{
	const char *p = getenv("HEAD_CP2110_PORT");
	return (p != NULL && *p != '\0' && access(p, F_OK) == 0) ? p : NULL;
}

static unsigned short env_hex(const char *name, unsigned short dflt)
{
	const char *v = getenv(name);
	return (v != NULL && *v != '\0') ? (unsigned short)strtoul(v, NULL, 16) : dflt;
}

static unsigned short my_pid(void) { return env_hex("HEAD_CP2110_PID", 0x07F8); }

/* The vid the bridge shows to a caller asking for vid (0 = any: the first one). */
static unsigned short my_vid(unsigned short vid)
{
	const char *v = getenv("HEAD_CP2110_VID");
	char list[128];
	char *tok, *save;
	unsigned short first = 0;

	snprintf(list, sizeof(list), "%s", (v != NULL && *v != '\0') ? v : "1771,1781");
	for (tok = strtok_r(list, ",", &save); tok != NULL; tok = strtok_r(NULL, ",", &save)) {
		unsigned short id = (unsigned short)strtoul(tok, NULL, 16);
		if (first == 0)
			first = id;
		if (vid == id)
			return id;
	}
	return vid == 0 ? first : 0;
}

static unsigned int count(unsigned short vid, unsigned short pid)
{
	if (port() == NULL || my_vid(vid) == 0 || (pid != 0 && pid != my_pid()))
		return 0;
	return 1;
}

static void device_string(unsigned short vid, unsigned int option, char *s)
{
	switch (option) {
	case 1: sprintf(s, "%04X", vid); break;
	case 2: sprintf(s, "%04X", my_pid()); break;
	case 3: sprintf(s, "\\\\?\\hid#vid_%04x&pid_%04x#cp2110#{4d1e55b2-f16f-11cf-88cb-001111000030}", vid, my_pid()); break;
	case 4: strcpy(s, "0000A7C3"); break;
	case 5: strcpy(s, "Telsadex"); break;
	default: strcpy(s, "CP2110 HID USB-to-UART Bridge"); break;
	}
}

int HidUart_GetNumDevices(unsigned int *numDevices, unsigned short vid, unsigned short pid)
{
	*numDevices = count(vid, pid);
	return HID_UART_SUCCESS;
}

int HidUart_GetString(unsigned int deviceNum, unsigned short vid, unsigned short pid, char *deviceString, unsigned int options)
{
	if (deviceNum >= count(vid, pid))
		return HID_UART_DEVICE_NOT_FOUND;
	device_string(my_vid(vid), options, deviceString);
	return HID_UART_SUCCESS;
}

int HidUart_GetAttributes(unsigned int deviceNum, unsigned short vid, unsigned short pid,
			  unsigned short *deviceVid, unsigned short *devicePid, unsigned short *releaseNumber)
{
	if (deviceNum >= count(vid, pid))
		return HID_UART_DEVICE_NOT_FOUND;
	*deviceVid = my_vid(vid);
	*devicePid = my_pid();
	*releaseNumber = 0x0100;
	return HID_UART_SUCCESS;
}

int HidUart_Open(void **device, unsigned int deviceNum, unsigned short vid, unsigned short pid)
{
	bridge *b;
	int fd;
	struct termios t;

	if (deviceNum >= count(vid, pid))
		return HID_UART_DEVICE_NOT_FOUND;
	fd = open(port(), O_RDWR | O_NOCTTY);
	if (fd < 0)
		return HID_UART_DEVICE_NOT_FOUND;
	if (tcgetattr(fd, &t) == 0) {
		cfmakeraw(&t);
		tcsetattr(fd, TCSANOW, &t);
	}
	b = calloc(1, sizeof(bridge));
	b->fd = fd;
	b->vid = my_vid(vid);
	b->read_timeout = 1000;
	b->write_timeout = 1000;
	*device = b;
	return HID_UART_SUCCESS;
}

int HidUart_Close(void *device)
{
	bridge *b = device;
	if (b == NULL)
		return HID_UART_INVALID_HANDLE;
	close(b->fd);
	free(b);
	return HID_UART_SUCCESS;
}

int HidUart_IsOpened(void *device, int *opened)
{
	*opened = device != NULL;
	return device != NULL ? HID_UART_SUCCESS : HID_UART_INVALID_HANDLE;
}

int HidUart_GetOpenedString(void *device, char *deviceString, unsigned int options)
{
	if (device == NULL)
		return HID_UART_INVALID_HANDLE;
	device_string(((bridge *)device)->vid, options, deviceString);
	return HID_UART_SUCCESS;
}

static long now_ms(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec * 1000L + ts.tv_nsec / 1000000L;
}

/* Blocks until numBytesToRead bytes came or the read timeout passed. */
int HidUart_Read(void *device, unsigned char *buffer, unsigned int numBytesToRead, unsigned int *numBytesRead)
{
	bridge *b = device;
	long end;
	unsigned int got = 0;

	if (b == NULL)
		return HID_UART_INVALID_HANDLE;
	end = now_ms() + b->read_timeout;
	while (got < numBytesToRead) {
		struct pollfd p = { b->fd, POLLIN, 0 };
		long left = end - now_ms();
		ssize_t n;
		if (left <= 0 || poll(&p, 1, (int)left) <= 0)
			break;
		n = read(b->fd, buffer + got, numBytesToRead - got);
		if (n < 0 && errno != EAGAIN && errno != EINTR) {
			*numBytesRead = got;
			return HID_UART_READ_ERROR;
		}
		if (n > 0)
			got += (unsigned int)n;
	}
	*numBytesRead = got;
	return got == numBytesToRead ? HID_UART_SUCCESS : HID_UART_READ_TIMED_OUT;
}

int HidUart_Write(void *device, unsigned char *buffer, unsigned int numBytesToWrite, unsigned int *numBytesWritten)
{
	bridge *b = device;
	unsigned int done = 0;

	if (b == NULL)
		return HID_UART_INVALID_HANDLE;
	while (done < numBytesToWrite) {
		ssize_t n = write(b->fd, buffer + done, numBytesToWrite - done);
		if (n <= 0) {
			*numBytesWritten = done;
			return HID_UART_WRITE_ERROR;
		}
		done += (unsigned int)n;
	}
	*numBytesWritten = done;
	return HID_UART_SUCCESS;
}

int HidUart_FlushBuffers(void *device, int flushTransmit, int flushReceive)
{
	bridge *b = device;
	if (b == NULL)
		return HID_UART_INVALID_HANDLE;
	if (flushReceive)
		tcflush(b->fd, TCIFLUSH);
	return HID_UART_SUCCESS;
}

int HidUart_CancelIo(void *device)
{
	return device != NULL ? HID_UART_SUCCESS : HID_UART_INVALID_HANDLE;
}

int HidUart_SetTimeouts(void *device, unsigned int readTimeout, unsigned int writeTimeout)
{
	bridge *b = device;
	if (b == NULL)
		return HID_UART_INVALID_HANDLE;
	b->read_timeout = readTimeout;
	b->write_timeout = writeTimeout;
	return HID_UART_SUCCESS;
}

int HidUart_SetUartConfig(void *device, unsigned int baudRate, unsigned char dataBits, unsigned char parity,
			  unsigned char stopBits, unsigned char flowControl)
{
	return device != NULL ? HID_UART_SUCCESS : HID_UART_INVALID_HANDLE;
}
