/*
 * The three exports that every wrapper of the vendor's native libraries binds (ncFreeMemory,
 * ncGetLastErrorSummary, ncGetLastErrorDetails), built into each stand-in library.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "nc_common.h"

static __thread nc_char16 *lastSummary;
static __thread nc_char16 *lastDetails;
static const nc_char16 emptyText[1] = { 0 };

nc_char16 *nc_utf16_from_utf8(const char *text)
{
    size_t length = strlen(text), count = 0;
    nc_char16 *result = malloc((length + 1) * sizeof(nc_char16));
    const unsigned char *p = (const unsigned char *)text;
    if (!result)
        return NULL;
    while (*p) {
        uint32_t code;
        if (*p < 0x80) { code = *p++; }
        else if ((*p >> 5) == 6 && p[1]) { code = ((p[0] & 0x1F) << 6) | (p[1] & 0x3F); p += 2; }
        else if ((*p >> 4) == 14 && p[1] && p[2]) { code = ((p[0] & 0x0F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if ((*p >> 3) == 30 && p[1] && p[2] && p[3]) { code = ((p[0] & 0x07) << 18) | ((p[1] & 0x3F) << 12) | ((p[2] & 0x3F) << 6) | (p[3] & 0x3F); p += 4; }
        else { code = 0xFFFD; p++; }
        if (code >= 0x10000) {
            code -= 0x10000;
            result[count++] = (nc_char16)(0xD800 | (code >> 10));
            result[count++] = (nc_char16)(0xDC00 | (code & 0x3FF));
        } else {
            result[count++] = (nc_char16)code;
        }
    }
    result[count] = 0;
    return result;
}

char *nc_utf8_from_utf16(const nc_char16 *text)
{
    size_t length = 0, count = 0;
    char *result;
    while (text[length])
        length++;
    result = malloc(length * 3 + 1);
    if (!result)
        return NULL;
    for (size_t i = 0; i < length; i++) {
        uint32_t code = text[i];
        if (code >= 0xD800 && code < 0xDC00 && i + 1 < length && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            code = 0x10000 + ((code - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (code < 0x80) {
            result[count++] = (char)code;
        } else if (code < 0x800) {
            result[count++] = (char)(0xC0 | (code >> 6));
            result[count++] = (char)(0x80 | (code & 0x3F));
        } else if (code < 0x10000) {
            result[count++] = (char)(0xE0 | (code >> 12));
            result[count++] = (char)(0x80 | ((code >> 6) & 0x3F));
            result[count++] = (char)(0x80 | (code & 0x3F));
        } else {
            result[count++] = (char)(0xF0 | (code >> 18));
            result[count++] = (char)(0x80 | ((code >> 12) & 0x3F));
            result[count++] = (char)(0x80 | ((code >> 6) & 0x3F));
            result[count++] = (char)(0x80 | (code & 0x3F));
        }
    }
    result[count] = 0;
    return result;
}

int nc_fail(int code, const char *summary, const char *detailFormat, ...)
{
    char details[1024];
    va_list args;
    va_start(args, detailFormat);
    vsnprintf(details, sizeof details, detailFormat, args);
    va_end(args);
    free(lastSummary);
    free(lastDetails);
    lastSummary = nc_utf16_from_utf8(summary);
    lastDetails = nc_utf16_from_utf8(details);
    return code;
}

void ncFreeMemory(void *memory)
{
    free(memory);
}

/* The text stays owned by the library; it is empty when no error is recorded. */
const nc_char16 *ncGetLastErrorSummary(void)
{
    return lastSummary ? lastSummary : emptyText;
}

const nc_char16 *ncGetLastErrorDetails(void)
{
    return lastDetails ? lastDetails : emptyText;
}

void ncResetLastError(void)
{
    free(lastSummary);
    free(lastDetails);
    lastSummary = lastDetails = NULL;
}
