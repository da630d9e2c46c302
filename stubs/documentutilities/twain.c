/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: TWAIN's source manager
 * and its data sources, on the same device and paper folders as the Jalralia scanners. The
 * installed data sources are the product names listed, separated by ';', in
 * JALRALIA_TWAIN_SOURCES.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "capture.h"

/* The values of TwainReturnCode this stand-in answers. */
enum { TWAIN_SUCCESS = 0, TWAIN_OPERATION_ERROR = 5 };

/* TWAIN's TW_IDENTITY. */
#pragma pack(push, 2)
typedef struct {
    uint32_t id;
    uint16_t majorNum, minorNum, language, country;
    char info[34];
    uint16_t protocolMajor, protocolMinor;
    uint32_t supportedGroups;
    char manufacturer[34], productFamily[34], productName[34];
} nc_tw_identity;
#pragma pack(pop)

/* A handle only: the provider keeps no state of its own. */
typedef struct {
    char handle;
} nc_twain_provider;

typedef void (*nc_twain_complete_callback)(int result, const nc_char16 *description);

typedef struct {
    nc_source_header header;
    nc_tw_identity identity;
    nc_page_callback pageCallback;
    nc_twain_complete_callback completeCallback;
    nc_twain_settings settings;
    nc_char16 *description;
} nc_twain_source;

static uint32_t nextApplicationId = 1;

/* The listed data sources, their Ids counted from 1. */
static int listSources(nc_tw_identity **sources)
{
    const char *list = getenv("JALRALIA_TWAIN_SOURCES");
    char *copy = strdup(list ? list : ""), *rest = copy, *name;
    int count = 0;
    *sources = calloc(strlen(copy) / 2 + 1, sizeof(nc_tw_identity));
    while ((name = strsep(&rest, ";"))) {
        if (!*name)
            continue;
        nc_tw_identity *source = &(*sources)[count++];
        source->id = (uint32_t)count;
        source->majorNum = 1;
        source->protocolMajor = 2;
        source->supportedGroups = 0x0003;
        snprintf(source->manufacturer, sizeof source->manufacturer, "Jalralia");
        snprintf(source->productFamily, sizeof source->productFamily, "Scanner");
        snprintf(source->productName, sizeof source->productName, "%s", name);
    }
    free(copy);
    return count;
}

int ncCreateTwainCaptureProvider(nc_tw_identity *application, void **window, nc_twain_provider **provider)
{
    if (!application->id)
        application->id = __sync_fetch_and_add(&nextApplicationId, 1);
    *provider = calloc(1, sizeof **provider);
    return *provider ? NC_NONE : nc_fail(NC_MEMORY, "Out of memory", "The TWAIN provider could not be allocated.");
}

void ncDisposeTwainCaptureProvider(nc_twain_provider *provider)
{
    free(provider);
}

/* The list stays owned by the provider. */
/* The list is malloc'd for the caller, who releases it through ncFreeMemory. */
int ncGetTwainSourceList(nc_twain_provider *provider, nc_tw_identity **sources, unsigned int *count)
{
    (void)provider;
    *count = (unsigned int)listSources(sources);
    return NC_NONE;
}

/* Of the data sources whose names start with the name of the device with that driver key, the
   shortest (the device's own), or empty. */
int ncGetTwainNameFromHardware(void *provider, const nc_char16 *driverKey, nc_char16 **twainName)
{
    char *key = nc_utf8_from_utf16(driverKey), deviceName[128];
    nc_tw_identity *sources;
    int count = listSources(&sources), found = -1;
    if (nc_device_name_for_driver_key(key, deviceName, sizeof deviceName) && deviceName[0])
        for (int i = 0; i < count; i++)
            if (!strncmp(sources[i].productName, deviceName, strlen(deviceName)) &&
                (found < 0 || strlen(sources[i].productName) < strlen(sources[found].productName)))
                found = i;
    *twainName = nc_utf16_from_utf8(found >= 0 ? sources[found].productName : "");
    free(sources);
    free(key);
    return NC_NONE;
}

int ncCreateTwainCaptureSource(void **window, nc_tw_identity *application, nc_tw_identity identity,
                               nc_page_callback pageCallback, nc_twain_complete_callback completeCallback, nc_twain_source **handle)
{
    nc_twain_source *source = calloc(1, sizeof *source);
    if (!source)
        return nc_fail(NC_MEMORY, "Out of memory", "The TWAIN source could not be allocated.");
    if (!application->id)
        application->id = __sync_fetch_and_add(&nextApplicationId, 1);
    source->header.kind = SOURCE_TWAIN;
    source->identity = identity;
    source->pageCallback = pageCallback;
    source->completeCallback = completeCallback;
    source->settings.settings.feeder = (nc_onoff_setting){ 1, 1, 1 };
    source->settings.settings.duplex = (nc_onoff_setting){ 1, 0, 0 };
    source->settings.sourceUI = (nc_onoff_setting){ 1, 0, 0 };
    source->settings.transferCount = (nc_transfer_setting){ 1, -1, -1 };
    *handle = source;
    return NC_NONE;
}

void ncDisposeTwainCaptureSource(nc_twain_source *source)
{
    free(source->description);
    free(source);
}

/* No window message is TWAIN's here. */
int ncProcessTwainMessage(nc_twain_source *source, void *message)
{
    return 0;
}

int nc_twain_load(void *handle, int load)
{
    ((nc_twain_source *)handle)->header.loaded = load;
    return NC_NONE;
}

/* Delivers the feeder's sheets, no more than TransferCount when it is not -1, or the first sheet
   only with Feeder off, then completes. */
int nc_twain_acquire(void *handle)
{
    nc_twain_source *source = handle;
    nc_sheet *sheets;
    int count;
    short limit = source->settings.settings.feeder.currentValue ? source->settings.transferCount.currentValue : 1;
    if (!source->header.loaded)
        return nc_fail(NC_INVALID_OPERATION, "The TWAIN source is not loaded.", "Load the TWAIN source before acquiring.");
    count = nc_feed_sheets(source->settings.settings.duplex.currentValue, limit, &sheets);
    for (int i = 0; i < count; i++)
        source->pageCallback(sheets[i].front, (int)sheets[i].frontSize, sheets[i].rear, (int)sheets[i].rearSize);
    nc_free_sheets(sheets, count);
    free(source->description);
    source->description = nc_utf16_from_utf8(count ? "" : "There is no paper in the feeder.");
    source->completeCallback(count ? TWAIN_SUCCESS : TWAIN_OPERATION_ERROR, source->description);
    return NC_NONE;
}

int nc_twain_get_settings(void *handle, nc_twain_settings *settings)
{
    *settings = ((nc_twain_source *)handle)->settings;
    return NC_NONE;
}

int nc_twain_set_settings(void *handle, const nc_twain_settings *settings)
{
    nc_twain_settings *kept = &((nc_twain_source *)handle)->settings;
    kept->settings.duplex.currentValue = settings->settings.duplex.currentValue;
    kept->settings.feeder.currentValue = settings->settings.feeder.currentValue;
    kept->sourceUI.currentValue = settings->sourceUI.currentValue;
    kept->transferCount.currentValue = settings->transferCount.currentValue;
    return NC_NONE;
}
