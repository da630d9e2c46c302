/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: exports bound at load
 * whose work is not done yet; each answers InvalidOperation.
 */
#include "nc_common.h"

#define PENDING(name) long name() { return nc_fail(NC_INVALID_OPERATION, #name " is not available.", #name " has no stand-in yet."); }
 PENDING(ncCreateTwainCaptureProvider) PENDING(ncDisposeTwainCaptureProvider) PENDING(ncGetTwainSourceList)
PENDING(ncGetTwainNameFromHardware) PENDING(ncCreateTwainCaptureSource) PENDING(ncDisposeTwainCaptureSource) PENDING(ncProcessTwainMessage)
