/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: TWAIN's source manager
 * and its data sources, on the same device and paper folders as the Jalralia scanners.
 */
#include "capture.h"

int nc_twain_load(void *source, int load) { return nc_fail(NC_INVALID_OPERATION, "TWAIN is not available.", "TWAIN has no stand-in yet."); }
int nc_twain_acquire(void *source) { return nc_twain_load(source, 0); }
int nc_twain_get_settings(void *source, nc_twain_settings *settings) { return nc_twain_load(source, 0); }
int nc_twain_set_settings(void *source, const nc_twain_settings *settings) { return nc_twain_load(source, 0); }
