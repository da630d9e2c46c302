/*
 * Stand-in for the vendor's Jalralia.Configuration.C.dll: keeps the value of each
 * JalraliaConfigurationKey. The values are kept in the process environment, so they last for the
 * life of the process even when the SDK reloads this library from another folder. No licence is
 * checked: SDKLicenseKey and CollectData are kept as given.
 */
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>
#include "nc_common.h"

enum { OCR_BINARY_PATH, PARSER_PATH, SDK_BINARY_PATH, PDF_BINARY_PATH, SDK_LICENSE_KEY, COLLECT_DATA, KEY_COUNT };

static nc_char16 *readBack[KEY_COUNT];
static const nc_char16 emptyValue[1] = { 0 };

static void variableName(int key, char *name, size_t size)
{
    snprintf(name, size, "JALRALIA_CONFIGURATION_%d", key);
}

int ncSetConfiguration(int key, const nc_char16 *value)
{
    char name[64];
    char *text;
    struct stat info;
    if (key < 0 || key >= KEY_COUNT)
        return nc_fail(NC_PARAMETER, "inItemName", "%d is not a configuration key.", key);
    text = nc_utf8_from_utf16(value ? value : emptyValue);
    if (!text)
        return nc_fail(NC_MEMORY, "Out of memory", "The configuration value could not be copied.");
    /* A path must name an existing folder; an empty value clears the key. */
    if (key <= PDF_BINARY_PATH && text[0] && (stat(text, &info) != 0 || !S_ISDIR(info.st_mode))) {
        int error = nc_fail(NC_FILE_NOT_FOUND, text, "The folder %s does not exist.", text);
        free(text);
        return error;
    }
    variableName(key, name, sizeof name);
    setenv(name, text, 1);
    free(text);
    return NC_NONE;
}

/* The returned text stays owned by the library until the key is read again. */
int ncGetConfiguration(int key, nc_char16 **value)
{
    char name[64];
    const char *text;
    if (key < 0 || key >= KEY_COUNT)
        return nc_fail(NC_PARAMETER, "inItemName", "%d is not a configuration key.", key);
    variableName(key, name, sizeof name);
    text = getenv(name);
    free(readBack[key]);
    readBack[key] = nc_utf16_from_utf8(text ? text : "");
    *value = readBack[key];
    return NC_NONE;
}
