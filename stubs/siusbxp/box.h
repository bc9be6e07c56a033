/* Stand-in for the CyraNex acquisition box (2 channels, USBXpress link): the interface that the
 * SiUSBXp.dll stand-in (siusbxp.c) uses to reach the box (box.c).  Frame layout: see box.c. */
#ifndef BOX_H
#define BOX_H

#define BOX_FRAME 10

int  box_present(void);                         /* a signal file is set: the box is plugged in */
const char *box_serial(void);                   /* serial number string of the box */
int  box_start(void);                           /* link opened: 0 = ok */
void box_stop(void);                            /* link closed */
void box_write(const unsigned char *buf, int n);/* bytes from the host */
int  box_queue(int *overrun);                   /* bytes waiting for the host */
int  box_read(unsigned char *buf, int n);       /* takes up to n bytes (whole frames) */

#endif
