/* Stand-in for the CyraNex acquisition box (two detector channels and their external start
 * contacts, reached through its USBXpress bridge; see siusbxp.c).  It plays back the signal file
 * the user gives, in real time, at the sampling frequency the host sets.
 *
 * Settings (environment, read when the device is listed / the link opens):
 *   SIUSBXP_SIGNAL   signal file of channel 1; the box is "plugged in" only while this is set
 *   SIUSBXP_SIGNAL2  signal file of channel 2 (optional; without it channel 2 reads 0 mV)
 *   SIUSBXP_SERIAL   serial number the box reports (optional, default "CNX-0001")
 * Signal file: one point per line, "time mV [key]" separated by blanks, tabs, ',' or ';'.  Time
 * is in minutes, or in seconds after a header line "Time[sec] Signal[mV]" (the program's .txt
 * form); lines that are not numbers are skipped.  key (optional) non-zero = the channel's start
 * contact is pressed at that point.  Sample k of a run is the file's signal at k/freq seconds
 * after the first point (linear between points, the last value after the end).
 *
 * Frames, 10 bytes each:
 *   box -> host, one per sample:
 *     [0]     0xA5 sync
 *     [1]     sampling frequency, Hz
 *     [2..4]  channel 1, signed 24 bit little endian, +-8388607 = +-range mV
 *     [5..7]  channel 2, same
 *     [8]     start contacts: bit0 channel 1, bit1 channel 2 (1 = pressed)
 *     [9]     0
 *   host -> box:
 *     all zero                   poll (UsbCom writes one before each read): no effect
 *     [0]='S' [1..2] range mV, [3..4] frequency Hz (uint16 little endian), rest 0: settings
 * When the link opens, the box holds one stale frame (UsbCom's first read flushes it); playback
 * starts with the host's first read.  Defaults: range 2500 mV, 30 Hz.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <math.h>
#include <time.h>
#include <pthread.h>
#include "box.h"

#define FULL 8388607.0
#define QCAP 4000                    /* bytes the bridge buffers (400 frames) */

typedef struct { double t; double mv; int key; } Pt;
typedef struct { Pt *p; int n, cap, idx, kidx; } Sig;

static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
static pthread_t thr;
static int running = 0, playing = 0, overrun = 0;
static int range_mV = 2500, freq_Hz = 30;
static unsigned char q[QCAP];
static int qlen = 0;
static Sig sig[2];

int box_present(void)
{
	const char *f = getenv("SIUSBXP_SIGNAL");
	return f != NULL && f[0] != 0;
}

const char *box_serial(void)
{
	const char *s = getenv("SIUSBXP_SERIAL");
	return s != NULL && s[0] != 0 ? s : "CNX-0001";
}

static void load(Sig *s, const char *file)
{
	char line[512];
	double unit = 60, t0 = 0;
	FILE *fp;
	free(s->p);
	memset(s, 0, sizeof(*s));
	if (file == NULL || file[0] == 0 || (fp = fopen(file, "r")) == NULL) return;
	while (fgets(line, sizeof line, fp)) {
		char *tok[3] = { 0 }, *save = NULL, *w;
		char *end0, *end1;
		double t, mv;
		int n = 0;
		for (w = strtok_r(line, " \t,;\r\n", &save); w && n < 3; w = strtok_r(NULL, " \t,;\r\n", &save))
			tok[n++] = w;
		if (n < 2) continue;
		t = strtod(tok[0], &end0);
		mv = strtod(tok[1], &end1);
		if (*end0 || *end1) {           /* header: Time[sec] / Time[min] */
			if (strncasecmp(tok[0], "time[sec", 8) == 0) unit = 1;
			if (strncasecmp(tok[0], "time[min", 8) == 0) unit = 60;
			continue;
		}
		if (s->n == s->cap) {
			s->cap = s->cap ? s->cap * 2 : 1024;
			s->p = realloc(s->p, s->cap * sizeof(Pt));
		}
		if (s->n == 0) t0 = t;
		s->p[s->n].t = (t - t0) * unit;
		s->p[s->n].mv = mv;
		s->p[s->n].key = n > 2 && atoi(tok[2]) != 0;
		s->n++;
	}
	fclose(fp);
}

/* signal at t seconds; sets *key when a key point lies in (previous t, t] */
static double at(Sig *s, double t, int *key)
{
	const double eps = 1e-6;
	*key = 0;
	if (s->n == 0) return 0;
	while (s->kidx < s->n && s->p[s->kidx].t <= t + eps) {
		if (s->p[s->kidx].key) *key = 1;
		s->kidx++;
	}
	while (s->idx + 1 < s->n && s->p[s->idx + 1].t <= t + eps) s->idx++;
	if (s->idx + 1 >= s->n || t <= s->p[s->idx].t) return s->p[s->idx].mv;
	{
		Pt *a = &s->p[s->idx], *b = &s->p[s->idx + 1];
		return a->mv + (b->mv - a->mv) * (t - a->t) / (b->t - a->t);
	}
}

static void put24(unsigned char *b, double mv)
{
	double c = floor(mv / range_mV * FULL + 0.5);
	long v;
	if (c > FULL) c = FULL;
	if (c < -FULL) c = -FULL;
	v = (long)c;
	b[0] = (unsigned char)(v & 0xFF);
	b[1] = (unsigned char)((v >> 8) & 0xFF);
	b[2] = (unsigned char)((v >> 16) & 0xFF);
}

/* caller holds mtx */
static void push(double mv1, double mv2, int keys)
{
	unsigned char f[BOX_FRAME] = { 0 };
	f[0] = 0xA5;
	f[1] = (unsigned char)(freq_Hz > 255 ? 255 : freq_Hz);
	put24(f + 2, mv1);
	put24(f + 5, mv2);
	f[8] = (unsigned char)keys;
	if (qlen + BOX_FRAME > QCAP) { overrun = 1; return; }   /* host too slow: frame lost */
	memcpy(q + qlen, f, BOX_FRAME);
	qlen += BOX_FRAME;
}

static double now(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec + ts.tv_nsec * 1e-9;
}

static void *run(void *arg)
{
	double tPlay = 0, next = 0;
	struct timespec ts = { 0, 1000000 };
	(void)arg;
	for (;;) {
		pthread_mutex_lock(&mtx);
		if (!running) { pthread_mutex_unlock(&mtx); break; }
		if (playing) {
			double tn = now();
			if (next == 0) next = tn;
			while (next <= tn) {    /* one frame per 1/freq seconds */
				int k1, k2;
				double v1 = at(&sig[0], tPlay, &k1);
				double v2 = at(&sig[1], tPlay, &k2);
				push(v1, v2, (k1 ? 1 : 0) | (k2 ? 2 : 0));
				tPlay += 1.0 / freq_Hz;
				next += 1.0 / freq_Hz;
			}
		}
		pthread_mutex_unlock(&mtx);
		nanosleep(&ts, NULL);
	}
	return NULL;
}

int box_start(void)
{
	pthread_mutex_lock(&mtx);
	load(&sig[0], getenv("SIUSBXP_SIGNAL"));
	load(&sig[1], getenv("SIUSBXP_SIGNAL2"));
	qlen = 0; overrun = 0; playing = 0;
	push(0, 0, 0);                      /* stale frame, flushed by the host's first read */
	running = 1;
	pthread_mutex_unlock(&mtx);
	if (pthread_create(&thr, NULL, run, NULL) != 0) { running = 0; return -1; }
	return 0;
}

void box_stop(void)
{
	pthread_mutex_lock(&mtx);
	running = 0;
	pthread_mutex_unlock(&mtx);
	pthread_join(thr, NULL);
	pthread_mutex_lock(&mtx);
	qlen = 0; playing = 0;
	pthread_mutex_unlock(&mtx);
}

void box_write(const unsigned char *buf, int n)
{
	int i;
	pthread_mutex_lock(&mtx);
	for (i = 0; i + BOX_FRAME <= n; i += BOX_FRAME) {
		const unsigned char *c = buf + i;
		if (c[0] != 'S') continue;      /* poll */
		{
			int r = c[1] | (c[2] << 8), f = c[3] | (c[4] << 8);
			if (r > 0) range_mV = r;
			if (f > 0) freq_Hz = f;
		}
	}
	pthread_mutex_unlock(&mtx);
}

int box_queue(int *ovr)
{
	int n;
	pthread_mutex_lock(&mtx);
	n = qlen;
	*ovr = overrun;
	overrun = 0;                        /* reported once */
	pthread_mutex_unlock(&mtx);
	return n;
}

int box_read(unsigned char *buf, int n)
{
	int k;
	pthread_mutex_lock(&mtx);
	k = qlen < n ? qlen : n;
	k -= k % BOX_FRAME;                 /* whole frames only */
	memcpy(buf, q, k);
	memmove(q, q + k, qlen - k);
	qlen -= k;
	playing = 1;                        /* playback starts with the host's first read */
	pthread_mutex_unlock(&mtx);
	return k;
}
