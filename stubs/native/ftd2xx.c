/*
 * Stand-in for FTDI's D2XX driver with an XPV7 interface unit behind it, in the same process,
 * built as libFTD2XX.so beside the exe. It holds the D2XX calls USBModule makes and answers the
 * commands XPV7_Support sends:
 *   VO  system information       VH  calibration information     TR  belt count to 0
 *   U1  sample stream on         U0  stream off                  B   one sample
 *   D2=n brake D/A value         E0... remote output setting     LA, LB burn-out test
 * The reset line is DTR: cleared, the unit is held in reset and answers nothing; set again, it
 * starts afresh with the stream off.
 *
 * A sample is one line of seven integers ending in "\r": belt count, horizontal force AD,
 * vertical AD of load cells 1 to 4 (1 back left, 2 front left, 3 front right, 4 back right) and
 * heart rate in bpm. Samples come at 200 per second as time passes since "U1".
 *
 * What the unit feels is read from the file named by XPV7_STANDIN at each "U1" (key=value lines):
 *   unit=absent           no unit is attached: FT_Open fails
 *   load=walk             a person walking at speed (m/s, default 1.5): the default
 *   load=steady           a steady load of hforce, vforce1 ... vforce4 raw counts, with a little
 *                         noise; the belt moves at speed (default 0)
 *   status=FACTORY        the status word of the system information
 * The belt count follows the speed and distancecalibration (metres a count) of PPSConfig.ini in
 * %PUBLIC%/Documents/Pacer Performance System, 0.02 when it is not found.
 */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define FT_OK 0
#define FT_INVALID_HANDLE 1
#define FT_DEVICE_NOT_FOUND 2
#define FT_PURGE_RX 1
#define FT_PURGE_TX 2

#define SAMPLE_RATE 200
#define RX_SIZE 65536
#define COUNTS_PER_NEWTON 10.0
#define BODY_WEIGHT 700.0   /* newtons */
#define STEP_PERIOD 0.5     /* seconds from one heel strike to the next */
#define STANCE 0.6          /* seconds a foot is on the belt; the stances overlap */
#define RISE 0.04           /* heel strike: the load rises over this time */
#define FALL 0.05           /* toe-off: the load falls over this time */

static int handle_open;
static int in_reset;
static int streaming;
static double stream_start;
static long samples_sent;
static double belt_position;    /* in counts */
static int brake_setting;
static char remote_output[256];
static int burn_out;
static char command[256];
static size_t command_length;
static char rx[RX_SIZE];
static size_t rx_length;
static unsigned int noise_state = 12345;

/* What the unit feels, from the stand-in file. */
static int absent;
static int walking = 1;
static double speed = 1.5;
static double steady[5];
static double metres_per_count = 0.02;
static char status[32] = "FACTORY";

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static int noise(void)
{
    noise_state = noise_state * 1103515245u + 12345u;
    return (int)((noise_state >> 16) % 5) - 2;
}

static void send_text(const char *text)
{
    size_t length = strlen(text);
    if (rx_length + length <= RX_SIZE)
    {
        memcpy(rx + rx_length, text, length);
        rx_length += length;
    }
}

/* Reads "key=value" lines of a file; calls setting() for each. */
static void read_settings(const char *path, void (*setting)(const char *, const char *))
{
    char line[256], *equals, *end;
    FILE *file = path == NULL ? NULL : fopen(path, "r");
    if (file == NULL)
        return;
    while (fgets(line, sizeof line, file) != NULL)
    {
        line[strcspn(line, "\r\n#")] = '\0';
        if ((equals = strchr(line, '=')) == NULL)
            continue;
        *equals = '\0';
        for (end = equals; end > line && end[-1] == ' '; end--)
            end[-1] = '\0';
        setting(line, equals + 1 + strspn(equals + 1, " "));
    }
    fclose(file);
}

static void standin_setting(const char *key, const char *value)
{
    if (strcasecmp(key, "unit") == 0)
        absent = strcasecmp(value, "absent") == 0;
    else if (strcasecmp(key, "load") == 0)
    {
        walking = strcasecmp(value, "steady") != 0;
        speed = walking ? 1.5 : 0;
    }
    else if (strcasecmp(key, "speed") == 0)
        speed = atof(value);
    else if (strcasecmp(key, "hforce") == 0)
        steady[0] = atof(value);
    else if (strncasecmp(key, "vforce", 6) == 0 && key[6] >= '1' && key[6] <= '4' && key[7] == '\0')
        steady[key[6] - '0'] = atof(value);
    else if (strcasecmp(key, "status") == 0)
        snprintf(status, sizeof status, "%s", value);
}

static void config_setting(const char *key, const char *value)
{
    if (strcasecmp(key, "distancecalibration") == 0 && atof(value) > 0)
        metres_per_count = atof(value);
}

static void read_standin_file(void)
{
    char path[1024];
    const char *public_folder = getenv("PUBLIC");
    walking = 1;
    speed = 1.5;
    memset(steady, 0, sizeof steady);
    absent = 0;
    strcpy(status, "FACTORY");
    read_settings(getenv("XPV7_STANDIN"), standin_setting);
    metres_per_count = 0.02;
    if (public_folder != NULL)
    {
        snprintf(path, sizeof path, "%s/Documents/Pacer Performance System/PPSConfig.ini", public_folder);
        read_settings(path, config_setting);
    }
}

/* The load of one foot, t seconds after its heel strike, in newtons; 0 in the swing. */
static double foot_load(double t)
{
    if (t < 0 || t >= STANCE)
        return 0;
    if (t < RISE)
        return BODY_WEIGHT * (t / RISE) * (t / RISE);
    if (t > STANCE - FALL)
        return BODY_WEIGHT * (STANCE - t) / FALL;
    return BODY_WEIGHT;
}

/* Sends the sample at t seconds after "U1"; the belt moves one sample's way first. */
static void send_sample(double t)
{
    double cell[5] = {0, 0, 0, 0, 0}, hforce = 0, heart_rate = 70 + t / 6;
    char line[128];
    int foot;

    belt_position += speed / metres_per_count / SAMPLE_RATE;
    if (walking)
    {
        /* Right heel strikes at 0.25, 1.25 ... s, left at 0.75, 1.75 ... s. The load lands on
           the front cell and moves to the back cell as the belt carries the foot back. */
        for (foot = 0; foot < 2; foot++)
        {
            double since = fmod(t + 0.75 + foot * STEP_PERIOD, 2 * STEP_PERIOD);
            double load = foot_load(since), back = since / STANCE;
            int front_cell = foot == 0 ? 3 : 2, back_cell = foot == 0 ? 4 : 1;
            cell[front_cell] += load * (1 - back) * COUNTS_PER_NEWTON;
            cell[back_cell] += load * back * COUNTS_PER_NEWTON;
            hforce += 0.1 * load * (2 * back - 1) * COUNTS_PER_NEWTON;
        }
    }
    else
    {
        memcpy(cell, steady, sizeof cell);
        hforce = steady[0];
        heart_rate = 70;
    }
    snprintf(line, sizeof line, "%ld,%d,%d,%d,%d,%d,%d\r", (long)belt_position,
             (int)lround(hforce) + noise(), (int)lround(cell[1]) + noise(), (int)lround(cell[2]) + noise(),
             (int)lround(cell[3]) + noise(), (int)lround(cell[4]) + noise(), (int)lround(heart_rate));
    send_text(line);
}

/* Sends every stream sample that is due by now. */
static void stream_due_samples(void)
{
    long due;
    if (!streaming || in_reset)
        return;
    due = (long)((now() - stream_start) * SAMPLE_RATE);
    while (samples_sent < due && rx_length + 128 <= RX_SIZE)
        send_sample((double)++samples_sent / SAMPLE_RATE);
    samples_sent = due;
}

static void run_command(const char *text)
{
    char reply[512];
    if (strcmp(text, "VO") == 0)
    {
        snprintf(reply, sizeof reply,
                 "%s,Copyright stand-in unit,XPV7 stand-in,XPV7,2.0.7,2015030001,01/06/2026,12,1,0,0,0,0000000HJ,\r",
                 status);
        send_text(reply);
    }
    else if (strcmp(text, "VH") == 0)
        send_text("0,1000,0,1000,0,1000,0,1000,0,1000,200,1,\r");
    else if (strcmp(text, "TR") == 0)
        belt_position = 0;
    else if (strcmp(text, "U1") == 0)
    {
        read_standin_file();
        noise_state = 12345;    /* the same load gives the same readings in every test */
        streaming = 1;
        stream_start = now();
        samples_sent = 0;
    }
    else if (strcmp(text, "U0") == 0)
        streaming = 0;
    else if (strcmp(text, "B") == 0)
        send_sample(streaming ? (double)samples_sent / SAMPLE_RATE : 0);
    else if (strncmp(text, "D2=", 3) == 0)
        brake_setting = atoi(text + 3);
    else if (strncmp(text, "E0", 2) == 0)
        snprintf(remote_output, sizeof remote_output, "%s", text + 2);
    else if (strcmp(text, "LA") == 0 || strcmp(text, "LB") == 0)
        burn_out = text[1] == 'A' ? 1 : 2;
}

static int is_open(void *handle)
{
    return handle == &handle_open && handle_open;
}

unsigned int FT_Open(int device_number, void **handle)
{
    read_standin_file();
    if (absent || device_number != 0)
        return FT_DEVICE_NOT_FOUND;
    handle_open = 1;
    *handle = &handle_open;
    return FT_OK;
}

unsigned int FT_Close(void *handle)
{
    if (!is_open(handle))
        return FT_INVALID_HANDLE;
    handle_open = 0;
    return FT_OK;
}

unsigned int FT_Purge(void *handle, unsigned int mask)
{
    if (!is_open(handle))
        return FT_INVALID_HANDLE;
    stream_due_samples();
    if (mask & FT_PURGE_RX)
        rx_length = 0;
    if (mask & FT_PURGE_TX)
        command_length = 0;
    return FT_OK;
}

unsigned int FT_Write(void *handle, const char *buffer, unsigned int length, unsigned int *written)
{
    unsigned int i;
    if (!is_open(handle))
        return FT_INVALID_HANDLE;
    stream_due_samples();
    for (i = 0; i < length && !in_reset; i++)
    {
        if (buffer[i] == '\r')
        {
            command[command_length] = '\0';
            run_command(command);
            command_length = 0;
        }
        else if (command_length + 1 < sizeof command)
            command[command_length++] = buffer[i];
    }
    *written = length;
    return FT_OK;
}

unsigned int FT_GetQueueStatus(void *handle, unsigned int *rx_bytes)
{
    if (!is_open(handle))
        return FT_INVALID_HANDLE;
    stream_due_samples();
    *rx_bytes = (unsigned int)rx_length;
    return FT_OK;
}

unsigned int FT_Read(void *handle, char *buffer, unsigned int length, unsigned int *returned)
{
    if (!is_open(handle))
        return FT_INVALID_HANDLE;
    if (length > rx_length)
        length = (unsigned int)rx_length;
    memcpy(buffer, rx, length);
    memmove(rx, rx + length, rx_length - length);
    rx_length -= length;
    *returned = length;
    return FT_OK;
}

/* DTR cleared: the reset line is low and the unit is held in reset. */
unsigned int FT_ClrDtr(void *handle)
{
    if (!is_open(handle))
        return FT_INVALID_HANDLE;
    in_reset = 1;
    streaming = 0;
    rx_length = 0;
    command_length = 0;
    return FT_OK;
}

/* DTR set: the reset line is high; a unit held in reset starts afresh, stream off. */
unsigned int FT_SetDtr(void *handle)
{
    if (!is_open(handle))
        return FT_INVALID_HANDLE;
    in_reset = 0;
    return FT_OK;
}
