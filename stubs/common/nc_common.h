/*
 * Shared by the stand-ins of the vendor's native libraries: error codes, the last error and the
 * UTF-16 strings that cross to the managed side.
 */
#ifndef NC_COMMON_H
#define NC_COMMON_H

#include <stdint.h>

/* The values of JalraliaInteropWrapper.JalraliaInteropError, in order. */
enum nc_error {
    NC_NONE = 0,
    NC_UNHANDLED,
    NC_GENERAL,
    NC_PARAMETER,
    NC_MEMORY,
    NC_FILE_NOT_FOUND,
    NC_INVALID_DATA,
    NC_NULL_REFERENCE,
    NC_INVALID_OPERATION,
    NC_WORKFLOW_ERROR
};

typedef uint16_t nc_char16;

/* Records the last error of this thread (summary and a printf-style detail) and returns code. */
int nc_fail(int code, const char *summary, const char *detailFormat, ...);

/* Conversions between UTF-8 and the managed side's UTF-16, in memory from malloc. */
nc_char16 *nc_utf16_from_utf8(const char *text);
char *nc_utf8_from_utf16(const nc_char16 *text);

#endif
