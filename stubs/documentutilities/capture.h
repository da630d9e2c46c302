/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: the scanners are files.
 * The USB bus is the folder named by JALRALIA_DEVICES (a file a connected device), the paper in
 * the feeder is the folder named by JALRALIA_FEED (an image file a sheet, in name order).
 */
#ifndef NC_CAPTURE_H
#define NC_CAPTURE_H

#include <pthread.h>
#include "nc_common.h"

/* The settings layouts of InteropCaptureSourceSettings and InteropTwainCaptureSourceSettings. */
typedef struct { int supported, defaultValue, currentValue; } nc_onoff_setting;
typedef struct { int supported, defaultValue, currentValue; const int *supportedValues; int supportedValuesSize; } nc_list_setting;
typedef struct { int supported, defaultValue, currentValue, minValue, maxValue, step; } nc_range_setting;
typedef struct {
    nc_onoff_setting duplex, feeder, autofeed;
    nc_list_setting resolution, colorMode, imageSize;
    nc_range_setting brightness, contrast, gamma;
    nc_onoff_setting documentFaceUp, customLEDBlink;
} nc_settings;
typedef struct { int supported; short defaultValue, currentValue; } nc_transfer_setting;
typedef struct { nc_settings settings; nc_onoff_setting sourceUI; nc_transfer_setting transferCount; } nc_twain_settings;

/* The page callback both kinds of source share. */
typedef void (*nc_page_callback)(const void *front, int frontSize, const void *rear, int rearSize);

enum { SOURCE_JALRALIA = 0x4A534331, SOURCE_TWAIN = 0x54534331 };

/* What both kinds of capture source start with, so the shared exports can tell them apart. */
typedef struct {
    int kind;
    int loaded;
    volatile int cancelled;
} nc_source_header;

/* One sheet of the paper folder: its front and, with duplex, rear image bytes. */
typedef struct { unsigned char *front, *rear; size_t frontSize, rearSize; } nc_sheet;

/* The sheets in the feeder, in name order; duplex takes the files in pairs. Returns the count. */
int nc_feed_sheets(int duplex, int limit, nc_sheet **sheets);
void nc_free_sheets(nc_sheet *sheets, int count);

/* The TWAIN parts behind the shared exports. */
int nc_twain_load(void *source, int load);
int nc_twain_acquire(void *source);
int nc_twain_get_settings(void *source, nc_twain_settings *settings);
int nc_twain_set_settings(void *source, const nc_twain_settings *settings);

/* The device file with that driver key, copied into name; 0 when there is none. */
int nc_device_name_for_driver_key(const char *driverKey, char *name, size_t size);

#endif
