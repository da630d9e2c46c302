/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: the device manager and
 * the Jalralia scanners, driven by files a user makes (see capture.h and stubs/README.md).
 *
 * A device file holds lines of key=value: vid, pid, name, driverkey and class (a GUID). A file
 * named suspend is the system being suspended; a file named scan or custom is that button pressed
 * on the scanners whose device is plugged in, and is taken away once told.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include "capture.h"
#include "imaging.h"

/* The values of NCDeviceEvent, JalraliaCaptureSourceOperationType, JalraliaResultCode and JalraliaCaptureSourceButton. */
enum { EVENT_SUSPEND, EVENT_RESUME, EVENT_CONNECTED, EVENT_REMOVED };
enum { OPERATION_CALIBRATE = 1, OPERATION_CLEAN, OPERATION_ACQUIRE };
enum { RESULT_SUCCESS, RESULT_FAILURE, RESULT_CANCELLED, RESULT_IN_USE, RESULT_NO_PAPER };
enum { BUTTON_SCAN = 1, BUTTON_CUSTOM };

typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } nc_guid;

typedef struct {
    char file[256], vid[64], pid[64], name[128], driverKey[128];
    nc_guid deviceClass;
} nc_device;

typedef void (*nc_device_callback)(int event, const nc_char16 *vid, const nc_char16 *pid, const nc_char16 *name, const nc_char16 *driverKey);

typedef struct {
    nc_device_callback callback;
    pthread_t thread;
    pthread_mutex_t lock;
    volatile int running;
    nc_guid filters[16];
    int filterCount;
    nc_device reported[64];
    int reportedCount;
    int suspended;
} nc_device_manager;

typedef void (*nc_operation_callback)(int operation, int result, const nc_char16 *description);
typedef void (*nc_button_callback)(int button);

typedef struct nc_jalralia_source {
    nc_source_header header;
    int type, calibrated, suspended;
    nc_operation_callback operationCallback;
    nc_page_callback pageCallback;
    nc_button_callback buttonCallback;
    nc_settings settings;
    nc_char16 *description;
    struct nc_jalralia_source *next;
} nc_jalralia_source;

/* Each JalraliaCaptureSourceType is a scanner model; index 0 is Unknown. */
static const struct { const char *vid, *pid, *name; int feeder, duplex; } models[] = {
    { "", "", "", 0, 0 },
    { "0A1A", "0101", "Jalralia Mobile", 0, 0 },
    { "0A1A", "0102", "Jalralia ADF", 1, 1 },
    { "0A1A", "0103", "Jalralia Connect", 1, 0 },
    { "0A1A", "0104", "Jalralia Mobile 2008", 0, 0 },
    { "0A1A", "0105", "Jalralia Mobile Silver", 0, 0 },
    { "0A1A", "0106", "Jalralia ADF 2008", 1, 1 },
    { "0A1A", "0107", "Jalralia Card Silver", 0, 0 },
    { "0A1A", "0108", "Jalralia Card White", 0, 0 },
};
#define MODEL_COUNT ((int)(sizeof models / sizeof models[0]))

/* ImageResolution, PixelType and ImageFrameSize values the models offer. */
static const int resolutions[] = { 1, 2, 3, 5 };
static const int colorModes[] = { 1, 2, 3 };
static const int imageSizes[] = { 0, 1, 2, 3 };

static pthread_mutex_t sourcesLock = PTHREAD_MUTEX_INITIALIZER;
static nc_jalralia_source *sources;

static int parseGuid(const char *text, nc_guid *guid)
{
    unsigned int parts[11];
    if (*text == '{')
        text++;
    if (sscanf(text, "%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x", &parts[0], &parts[1], &parts[2], &parts[3], &parts[4],
               &parts[5], &parts[6], &parts[7], &parts[8], &parts[9], &parts[10]) != 11)
        return 0;
    guid->data1 = parts[0];
    guid->data2 = (uint16_t)parts[1];
    guid->data3 = (uint16_t)parts[2];
    for (int i = 0; i < 8; i++)
        guid->data4[i] = (uint8_t)parts[3 + i];
    return 1;
}

static int isSpecialFile(const char *name)
{
    return name[0] == '.' || !strcmp(name, "suspend") || !strcmp(name, "scan") || !strcmp(name, "custom");
}

static void trimCopy(char *target, size_t size, const char *value)
{
    size_t length = strcspn(value, "\r\n");
    snprintf(target, size, "%.*s", (int)length, value);
}

static int readDevice(const char *folder, const char *file, nc_device *device)
{
    char path[1024], line[512];
    FILE *input;
    memset(device, 0, sizeof *device);
    snprintf(device->file, sizeof device->file, "%s", file);
    snprintf(path, sizeof path, "%s/%s", folder, file);
    if (!(input = fopen(path, "r")))
        return 0;
    int hasClass = 0;
    while (fgets(line, sizeof line, input)) {
        char *value = strchr(line, '=');
        if (!value)
            continue;
        *value++ = 0;
        if (!strcasecmp(line, "vid")) trimCopy(device->vid, sizeof device->vid, value);
        else if (!strcasecmp(line, "pid")) trimCopy(device->pid, sizeof device->pid, value);
        else if (!strcasecmp(line, "name")) trimCopy(device->name, sizeof device->name, value);
        else if (!strcasecmp(line, "driverkey")) trimCopy(device->driverKey, sizeof device->driverKey, value);
        else if (!strcasecmp(line, "class")) hasClass = parseGuid(value, &device->deviceClass);
    }
    fclose(input);
    return hasClass;
}

/* Every device seen, so a driver key still names its device once the device is pulled. */
static pthread_mutex_t seenLock = PTHREAD_MUTEX_INITIALIZER;
static struct { char driverKey[128], name[128]; } seen[64];
static int seenCount;

static void remember(const nc_device *device)
{
    int known = 0;
    pthread_mutex_lock(&seenLock);
    for (int i = 0; i < seenCount && !known; i++)
        known = !strcmp(seen[i].driverKey, device->driverKey);
    if (!known && seenCount < 64) {
        snprintf(seen[seenCount].driverKey, sizeof seen[0].driverKey, "%s", device->driverKey);
        snprintf(seen[seenCount++].name, sizeof seen[0].name, "%s", device->name);
    }
    pthread_mutex_unlock(&seenLock);
}

int nc_device_name_for_driver_key(const char *driverKey, char *name, size_t size)
{
    const char *folder = getenv("JALRALIA_DEVICES");
    DIR *directory = folder ? opendir(folder) : NULL;
    struct dirent *entry;
    nc_device device;
    int found = 0;
    while (directory && !found && (entry = readdir(directory)))
        if (!isSpecialFile(entry->d_name) && readDevice(folder, entry->d_name, &device) && !strcmp(device.driverKey, driverKey)) {
            snprintf(name, size, "%s", device.name);
            found = 1;
        }
    if (directory)
        closedir(directory);
    pthread_mutex_lock(&seenLock);
    for (int i = 0; i < seenCount && !found; i++)
        if (!strcmp(seen[i].driverKey, driverKey)) {
            snprintf(name, size, "%s", seen[i].name);
            found = 1;
        }
    pthread_mutex_unlock(&seenLock);
    return found;
}

static void report(nc_device_manager *manager, int event, const nc_device *device)
{
    nc_char16 *vid = nc_utf16_from_utf8(device ? device->vid : ""), *pid = nc_utf16_from_utf8(device ? device->pid : "");
    nc_char16 *name = nc_utf16_from_utf8(device ? device->name : ""), *driverKey = nc_utf16_from_utf8(device ? device->driverKey : "");
    manager->callback(event, vid, pid, name, driverKey);
    free(vid);
    free(pid);
    free(name);
    free(driverKey);
}

static int filtered(nc_device_manager *manager, const nc_guid *deviceClass)
{
    for (int i = 0; i < manager->filterCount; i++)
        if (!memcmp(&manager->filters[i], deviceClass, sizeof *deviceClass))
            return 1;
    return 0;
}

/* The sources whose device is plugged in are told of a button file, which is then taken away. */
static void pressButtons(const char *folder, nc_device *present, int presentCount)
{
    static const struct { const char *file; int button; } buttons[] = { { "scan", BUTTON_SCAN }, { "custom", BUTTON_CUSTOM } };
    char path[1024];
    for (int b = 0; b < 2; b++) {
        snprintf(path, sizeof path, "%s/%s", folder, buttons[b].file);
        pthread_mutex_lock(&sourcesLock);
        if (access(path, F_OK) == 0 && unlink(path) == 0)
            for (nc_jalralia_source *source = sources; source; source = source->next)
                for (int d = 0; d < presentCount; d++)
                    if (!strcmp(present[d].vid, models[source->type].vid) && !strcmp(present[d].pid, models[source->type].pid))
                        source->buttonCallback(buttons[b].button);
        pthread_mutex_unlock(&sourcesLock);
    }
}

static void pollDevices(nc_device_manager *manager)
{
    const char *folder = getenv("JALRALIA_DEVICES");
    nc_device *present = calloc(64, sizeof *present), events[64];
    int presentCount = 0, eventTypes[64], eventCount = 0, suspended = 0;
    DIR *directory = folder ? opendir(folder) : NULL;
    struct dirent *entry;
    char path[1024];
    if (directory) {
        while ((entry = readdir(directory)) && presentCount < 64)
            if (!isSpecialFile(entry->d_name) && readDevice(folder, entry->d_name, &present[presentCount]))
                remember(&present[presentCount++]);
        closedir(directory);
        snprintf(path, sizeof path, "%s/suspend", folder);
        suspended = access(path, F_OK) == 0;
    }
    pthread_mutex_lock(&manager->lock);
    if (suspended != manager->suspended) {
        manager->suspended = suspended;
        eventTypes[eventCount++] = suspended ? EVENT_SUSPEND : EVENT_RESUME;
    }
    for (int r = 0; r < manager->reportedCount; r++) {
        int stillThere = 0;
        for (int p = 0; p < presentCount && !stillThere; p++)
            stillThere = !strcmp(present[p].file, manager->reported[r].file);
        if (!stillThere && eventCount < 64) {
            events[eventCount] = manager->reported[r];
            eventTypes[eventCount++] = EVENT_REMOVED;
            manager->reported[r--] = manager->reported[--manager->reportedCount];
        }
    }
    for (int p = 0; p < presentCount; p++) {
        int known = 0;
        for (int r = 0; r < manager->reportedCount && !known; r++)
            known = !strcmp(present[p].file, manager->reported[r].file);
        if (!known && filtered(manager, &present[p].deviceClass) && manager->reportedCount < 64 && eventCount < 64) {
            manager->reported[manager->reportedCount++] = present[p];
            events[eventCount] = present[p];
            eventTypes[eventCount++] = EVENT_CONNECTED;
        }
    }
    pthread_mutex_unlock(&manager->lock);
    /* Told outside the lock, so a receiver may call back into the device manager. */
    for (int e = 0; e < eventCount; e++)
        report(manager, eventTypes[e], eventTypes[e] >= EVENT_CONNECTED ? &events[e] : NULL);
    if (folder)
        pressButtons(folder, present, presentCount);
    free(present);
}

static void *watch(void *argument)
{
    nc_device_manager *manager = argument;
    while (manager->running) {
        pollDevices(manager);
        usleep(50000);
    }
    return NULL;
}

void *ncCreateDeviceManager(nc_device_callback callback)
{
    nc_device_manager *manager = calloc(1, sizeof *manager);
    if (!manager)
        return NULL;
    manager->callback = callback;
    manager->running = 1;
    pthread_mutex_init(&manager->lock, NULL);
    pthread_create(&manager->thread, NULL, watch, manager);
    return manager;
}

void ncDisposeDeviceManager(nc_device_manager *manager)
{
    if (!manager)
        return;
    manager->running = 0;
    if (!pthread_equal(pthread_self(), manager->thread))
        pthread_join(manager->thread, NULL);
    else
        pthread_detach(manager->thread);
    pthread_mutex_destroy(&manager->lock);
    free(manager);
}

int ncAddDeviceClassFilter(nc_device_manager *manager, nc_guid deviceClass)
{
    int error = NC_NONE;
    pthread_mutex_lock(&manager->lock);
    if (!filtered(manager, &deviceClass)) {
        if (manager->filterCount == 16)
            error = nc_fail(NC_PARAMETER, "deviceClass", "At most 16 device classes can be filtered.");
        else
            manager->filters[manager->filterCount++] = deviceClass;
    }
    pthread_mutex_unlock(&manager->lock);
    return error;
}

/* Devices of a class no longer filtered are forgotten without an event. */
int ncRemoveDeviceClassFilter(nc_device_manager *manager, nc_guid deviceClass)
{
    pthread_mutex_lock(&manager->lock);
    for (int i = 0; i < manager->filterCount; i++)
        if (!memcmp(&manager->filters[i], &deviceClass, sizeof deviceClass))
            manager->filters[i--] = manager->filters[--manager->filterCount];
    for (int r = 0; r < manager->reportedCount; r++)
        if (!filtered(manager, &manager->reported[r].deviceClass))
            manager->reported[r--] = manager->reported[--manager->reportedCount];
    pthread_mutex_unlock(&manager->lock);
    return NC_NONE;
}

static nc_onoff_setting onOff(int supported, int value)
{
    nc_onoff_setting setting = { supported, value, value };
    return setting;
}

static nc_list_setting list(const int *values, int count, int value)
{
    nc_list_setting setting = { 1, value, value, values, count };
    return setting;
}

static nc_range_setting range(int minimum, int maximum, int value)
{
    nc_range_setting setting = { 1, value, value, minimum, maximum, 1 };
    return setting;
}

int ncCreateJalraliaCaptureSource(int type, nc_operation_callback operationCallback, nc_page_callback pageCallback,
                                  nc_button_callback buttonCallback, nc_jalralia_source **handle)
{
    nc_jalralia_source *source;
    if (type <= 0 || type >= MODEL_COUNT)
        return nc_fail(NC_PARAMETER, "captureSourceType", "%d is not a Jalralia capture source type.", type);
    if (!(source = calloc(1, sizeof *source)))
        return nc_fail(NC_MEMORY, "Out of memory", "The capture source could not be allocated.");
    source->header.kind = SOURCE_JALRALIA;
    source->type = type;
    source->operationCallback = operationCallback;
    source->pageCallback = pageCallback;
    source->buttonCallback = buttonCallback;
    source->settings.duplex = onOff(models[type].duplex, 0);
    source->settings.feeder = onOff(models[type].feeder, models[type].feeder);
    source->settings.autofeed = onOff(models[type].feeder, 0);
    source->settings.resolution = list(resolutions, 4, 3);
    source->settings.colorMode = list(colorModes, 3, 1);
    source->settings.imageSize = list(imageSizes, 4, 0);
    source->settings.brightness = range(-100, 100, 0);
    source->settings.contrast = range(-100, 100, 0);
    source->settings.gamma = range(10, 40, 22);
    source->settings.documentFaceUp = onOff(1, 1);
    source->settings.customLEDBlink = onOff(1, 0);
    pthread_mutex_lock(&sourcesLock);
    source->next = sources;
    sources = source;
    pthread_mutex_unlock(&sourcesLock);
    *handle = source;
    return NC_NONE;
}

void ncDisposeJalraliaCaptureSource(nc_jalralia_source *source)
{
    pthread_mutex_lock(&sourcesLock);
    for (nc_jalralia_source **link = &sources; *link; link = &(*link)->next)
        if (*link == source) {
            *link = source->next;
            break;
        }
    pthread_mutex_unlock(&sourcesLock);
    free(source->description);
    free(source);
}

int ncGetCaptureSourceDeviceInfo(nc_jalralia_source *source, nc_char16 **vid, nc_char16 **pid, nc_char16 **name, nc_char16 **driverKey)
{
    char key[64];
    snprintf(key, sizeof key, "jalralia-%s-%s", models[source->type].vid, models[source->type].pid);
    *vid = nc_utf16_from_utf8(models[source->type].vid);
    *pid = nc_utf16_from_utf8(models[source->type].pid);
    *name = nc_utf16_from_utf8(models[source->type].name);
    *driverKey = nc_utf16_from_utf8(key);
    return NC_NONE;
}

static void finishOperation(nc_jalralia_source *source, int operation, int result, const char *description)
{
    free(source->description);
    source->description = nc_utf16_from_utf8(description);
    source->operationCallback(operation, result, source->description);
}

int ncLoadCaptureSource(nc_source_header *source)
{
    if (source->kind == SOURCE_TWAIN)
        return nc_twain_load(source, 1);
    source->loaded = 1;
    /* A source loaded afresh is not suspended, even if it was suspended when it was unloaded. */
    ((nc_jalralia_source *)source)->suspended = 0;
    return NC_NONE;
}

int ncUnloadCaptureSource(nc_source_header *source)
{
    if (source->kind == SOURCE_TWAIN)
        return nc_twain_load(source, 0);
    source->loaded = 0;
    return NC_NONE;
}

void ncCancelCaptureSourceOperation(nc_source_header *source, int userCancel)
{
    source->cancelled = 1;
}

static int isImageFile(const char *folder, const char *name)
{
    char path[1024];
    l_int32 format = IFF_UNKNOWN;
    snprintf(path, sizeof path, "%s/%s", folder, name);
    return name[0] != '.' && !findFileFormat(path, &format) && nc_format_of_leptonica(format) != NC_FORMAT_UNKNOWN;
}

static int byName(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

int nc_feed_sheets(int duplex, int limit, nc_sheet **sheets)
{
    const char *folder = getenv("JALRALIA_FEED");
    struct dirent **entries = NULL;
    int entryCount = folder ? scandir(folder, &entries, NULL, byName) : 0, files = 0, count = 0;
    char **names = calloc((size_t)(entryCount > 0 ? entryCount : 1), sizeof(char *));
    for (int i = 0; i < entryCount; i++) {
        if (isImageFile(folder, entries[i]->d_name)) {
            names[files] = malloc(strlen(folder) + strlen(entries[i]->d_name) + 2);
            sprintf(names[files++], "%s/%s", folder, entries[i]->d_name);
        }
        free(entries[i]);
    }
    free(entries);
    *sheets = calloc((size_t)(files > 0 ? files : 1), sizeof(nc_sheet));
    for (int i = 0; i < files && (limit < 0 || count < limit); i += duplex ? 2 : 1, count++) {
        nc_read_file(names[i], &(*sheets)[count].front, &(*sheets)[count].frontSize);
        if (duplex && i + 1 < files)
            nc_read_file(names[i + 1], &(*sheets)[count].rear, &(*sheets)[count].rearSize);
    }
    for (int i = 0; i < files; i++)
        free(names[i]);
    free(names);
    return count;
}

void nc_free_sheets(nc_sheet *sheets, int count)
{
    for (int i = 0; i < count; i++) {
        free(sheets[i].front);
        free(sheets[i].rear);
    }
    free(sheets);
}

/*
 * Delivers the sheets from the call itself: every sheet with the feeder on, else the first. A
 * cancel between pages ends it with OperationCancelled, an empty feeder with NoPaper.
 */
int ncAcquireCaptureSource(nc_source_header *header)
{
    nc_jalralia_source *source = (nc_jalralia_source *)header;
    nc_sheet *sheets;
    int count, delivered = 0;
    if (header->kind == SOURCE_TWAIN)
        return nc_twain_acquire(header);
    if (!header->loaded)
        return nc_fail(NC_INVALID_OPERATION, "The capture source is not loaded.", "Load the capture source before acquiring.");
    if (source->suspended)
        return nc_fail(NC_INVALID_OPERATION, "The capture source is suspended.", "Resume the capture source before acquiring.");
    header->cancelled = 0;
    count = nc_feed_sheets(source->settings.duplex.supported && source->settings.duplex.currentValue,
                           source->settings.feeder.supported && source->settings.feeder.currentValue ? -1 : 1, &sheets);
    for (; delivered < count && !header->cancelled; delivered++)
        source->pageCallback(sheets[delivered].front, (int)sheets[delivered].frontSize, sheets[delivered].rear, (int)sheets[delivered].rearSize);
    nc_free_sheets(sheets, count);
    if (count == 0)
        finishOperation(source, OPERATION_ACQUIRE, RESULT_NO_PAPER, "There is no paper in the feeder.");
    else if (header->cancelled && delivered < count)
        finishOperation(source, OPERATION_ACQUIRE, RESULT_CANCELLED, "The acquire was cancelled.");
    else
        finishOperation(source, OPERATION_ACQUIRE, RESULT_SUCCESS, "");
    header->cancelled = 0;
    return NC_NONE;
}

int ncCalibrateJalraliaCaptureSource(nc_jalralia_source *source)
{
    source->calibrated = 1;
    finishOperation(source, OPERATION_CALIBRATE, RESULT_SUCCESS, "");
    return NC_NONE;
}

int ncCleanJalraliaCaptureSource(nc_jalralia_source *source)
{
    finishOperation(source, OPERATION_CLEAN, RESULT_SUCCESS, "");
    return NC_NONE;
}

int ncCheckJalraliaCaptureSourceCalibration(nc_jalralia_source *source, int *calibrated)
{
    *calibrated = source->calibrated;
    return NC_NONE;
}

int ncCheckJalraliaCaptureSourcePaper(nc_jalralia_source *source, int *hasPaper)
{
    nc_sheet *sheets;
    int count = nc_feed_sheets(0, 1, &sheets);
    nc_free_sheets(sheets, count);
    *hasPaper = count > 0;
    return NC_NONE;
}

int ncGetCaptureSourceSettings(nc_source_header *source, nc_settings *settings)
{
    if (source->kind == SOURCE_TWAIN)
        return nc_twain_get_settings(source, (nc_twain_settings *)settings);
    *settings = ((nc_jalralia_source *)source)->settings;
    return NC_NONE;
}

static void keepCurrent(int *current, int supported, int value)
{
    if (supported)
        *current = value;
}

/*
 * Both settings layouts come by value through this one export; a TWAIN source's layout is the
 * common one followed by its own fields, so they are read on from the same address.
 */
int ncSetCaptureSourceSettings(nc_source_header *source, nc_settings settings)
{
    nc_settings *kept;
    if (source->kind == SOURCE_TWAIN)
        return nc_twain_set_settings(source, (const nc_twain_settings *)&settings);
    kept = &((nc_jalralia_source *)source)->settings;
    keepCurrent(&kept->duplex.currentValue, kept->duplex.supported, settings.duplex.currentValue);
    keepCurrent(&kept->feeder.currentValue, kept->feeder.supported, settings.feeder.currentValue);
    keepCurrent(&kept->autofeed.currentValue, kept->autofeed.supported, settings.autofeed.currentValue);
    keepCurrent(&kept->resolution.currentValue, kept->resolution.supported, settings.resolution.currentValue);
    keepCurrent(&kept->colorMode.currentValue, kept->colorMode.supported, settings.colorMode.currentValue);
    keepCurrent(&kept->imageSize.currentValue, kept->imageSize.supported, settings.imageSize.currentValue);
    keepCurrent(&kept->brightness.currentValue, kept->brightness.supported, settings.brightness.currentValue);
    keepCurrent(&kept->contrast.currentValue, kept->contrast.supported, settings.contrast.currentValue);
    keepCurrent(&kept->gamma.currentValue, kept->gamma.supported, settings.gamma.currentValue);
    keepCurrent(&kept->documentFaceUp.currentValue, kept->documentFaceUp.supported, settings.documentFaceUp.currentValue);
    keepCurrent(&kept->customLEDBlink.currentValue, kept->customLEDBlink.supported, settings.customLEDBlink.currentValue);
    return NC_NONE;
}

int ncSuspendCaptureSource(nc_jalralia_source *source)
{
    source->suspended = 1;
    return NC_NONE;
}

int ncResumeCaptureSource(nc_jalralia_source *source)
{
    source->suspended = 0;
    return NC_NONE;
}
