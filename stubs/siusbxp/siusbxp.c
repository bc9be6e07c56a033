/* Stand-in for SiUSBXp.dll, the Silicon Labs USBXpress bridge library that
 * GeneralCtrls.UsbCom P/Invokes.  Built as libSiUSBXp.so, which Mono finds for "SiUSBXp.dll"
 * beside GeneralCtrls.dll (or on LD_LIBRARY_PATH).  Only the calls UsbCom makes, with UsbCom's
 * signatures (handles are 32-bit values).  Behind it sits one device: the CyraNex acquisition
 * box stand-in (box.c), present while the setting SIUSBXP_SIGNAL names a signal file.
 *
 * gcc -shared -fPIC -O2 -o libSiUSBXp.so siusbxp.c box.c -lpthread -lm
 */
#include <string.h>
#include <time.h>
#include <pthread.h>
#include "box.h"

#define SI_SUCCESS              0x00
#define SI_DEVICE_NOT_FOUND     0xFF
#define SI_INVALID_HANDLE       0x01
#define SI_INVALID_PARAMETER    0x06
#define SI_DEVICE_IO_FAILED     0x08
#define SI_READ_TIMED_OUT       0x0D
#define SI_RETURN_SERIAL_NUMBER 0x00
#define SI_RETURN_DESCRIPTION   0x01
#define SI_RETURN_LINK_NAME     0x02
#define SI_RETURN_VID           0x03
#define SI_RETURN_PID           0x04
#define SI_RX_EMPTY             0x00
#define SI_RX_OVERRUN           0x01
#define SI_RX_READY             0x02
#define SI_MAX_DEVICE_STRLEN    256

#define HANDLE 1u                   /* the one device's handle while open */

static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
static int opened = 0;
static int readTimeout = 1000, writeTimeout = 1000;

int SI_GetNumDevices(int *num)
{
	if (!num) return SI_INVALID_PARAMETER;
	*num = box_present() ? 1 : 0;
	return SI_SUCCESS;
}

int SI_GetProductString(int dev, char *buf, int flags)
{
	const char *s;
	if (!buf) return SI_INVALID_PARAMETER;
	if (dev != 0 || !box_present()) return SI_DEVICE_NOT_FOUND;
	switch (flags) {
	case SI_RETURN_SERIAL_NUMBER: s = box_serial(); break;
	case SI_RETURN_DESCRIPTION:   s = "USBXpress Device"; break;
	case SI_RETURN_LINK_NAME:     s = "siusbxp-stand-in"; break;
	case SI_RETURN_VID:           s = "10C4"; break;
	case SI_RETURN_PID:           s = "EA61"; break;
	default: return SI_INVALID_PARAMETER;
	}
	strncpy(buf, s, SI_MAX_DEVICE_STRLEN - 1);
	buf[SI_MAX_DEVICE_STRLEN - 1] = 0;
	return SI_SUCCESS;
}

int SI_Open(int dev, unsigned int *handle)
{
	int ret = SI_SUCCESS;
	if (!handle) return SI_INVALID_PARAMETER;
	if (dev != 0 || !box_present()) return SI_DEVICE_NOT_FOUND;
	pthread_mutex_lock(&mtx);
	if (opened) ret = SI_DEVICE_IO_FAILED;          /* already opened by someone */
	else if (box_start() != 0) ret = SI_DEVICE_NOT_FOUND;
	else { opened = 1; *handle = HANDLE; }
	pthread_mutex_unlock(&mtx);
	return ret;
}

int SI_Close(unsigned int handle)
{
	int ret = SI_SUCCESS;
	pthread_mutex_lock(&mtx);
	if (!opened || handle != HANDLE) ret = SI_INVALID_HANDLE;
	else { box_stop(); opened = 0; }
	pthread_mutex_unlock(&mtx);
	return ret;
}

int SI_SetTimeouts(int rd, int wr)
{
	readTimeout = rd; writeTimeout = wr;
	return SI_SUCCESS;
}

int SI_GetTimeouts(int *rd, int *wr)
{
	if (!rd || !wr) return SI_INVALID_PARAMETER;
	*rd = readTimeout; *wr = writeTimeout;
	return SI_SUCCESS;
}

int SI_Write(unsigned int handle, unsigned char *buf, int n, int *written, int overlapped)
{
	if (!opened || handle != HANDLE) return SI_INVALID_HANDLE;
	if (!buf || !written || n < 0) return SI_INVALID_PARAMETER;
	box_write(buf, n);
	*written = n;
	return SI_SUCCESS;
}

int SI_CheckRXQueue(unsigned int handle, unsigned int *num, unsigned int *status)
{
	int overrun = 0, n;
	if (!opened || handle != HANDLE) return SI_INVALID_HANDLE;
	if (!num || !status) return SI_INVALID_PARAMETER;
	n = box_queue(&overrun);
	*num = (unsigned int)n;
	*status = overrun ? SI_RX_OVERRUN : (n > 0 ? SI_RX_READY : SI_RX_EMPTY);
	return SI_SUCCESS;
}

int SI_Read(unsigned int handle, unsigned char *buf, int n, int *got, int overlapped)
{
	int waited = 0, k;
	struct timespec ts = { 0, 1000000 };        /* 1 ms */
	if (!opened || handle != HANDLE) return SI_INVALID_HANDLE;
	if (!buf || !got || n < 0) return SI_INVALID_PARAMETER;
	/* waits up to the read timeout for data */
	while ((k = box_read(buf, n)) == 0 && waited < readTimeout) {
		nanosleep(&ts, NULL);
		waited++;
	}
	*got = k;
	return k > 0 ? SI_SUCCESS : SI_READ_TIMED_OUT;
}
