/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: helpers the image,
 * document and scanner parts share.
 */
#ifndef NC_IMAGING_H
#define NC_IMAGING_H

#include <allheaders.h>
#include "nc_common.h"

/* The values of Jalralia.SDK.Imaging.JalraliaImageFormat. */
enum nc_image_format { NC_FORMAT_UNKNOWN = -1, NC_FORMAT_BITMAP, NC_FORMAT_JPEG, NC_FORMAT_TIFF, NC_FORMAT_GIF, NC_FORMAT_PNG };

/* Leptonica's file format for a JalraliaImageFormat, or IFF_UNKNOWN. */
int nc_leptonica_format(int format);
/* The JalraliaImageFormat of a Leptonica file format, or NC_FORMAT_UNKNOWN. */
int nc_format_of_leptonica(l_int32 format);
/* The JalraliaImageFormat of encoded bytes, or NC_FORMAT_UNKNOWN. */
int nc_format_of_buffer(const unsigned char *data, size_t size);
/* Decodes image bytes; records InvalidData and returns NULL when they are no image. */
PIX *nc_decode(const unsigned char *data, int size);
/* Encodes pix in a Leptonica format into a malloc'd buffer for ncFreeMemory; quality is a JPEG's
   (1 to 100, 0 for Leptonica's default). */
int nc_encode(PIX *pix, int leptonicaFormat, int quality, void **out, int *outSize);
/* Writes pix to a file as nc_encode encodes it; records FileNotFound when it can't. */
int nc_write_file(PIX *pix, int leptonicaFormat, int quality, const char *path);
/* Reads a whole file into a malloc'd buffer; records FileNotFound when it can't. */
int nc_read_file(const char *path, unsigned char **data, size_t *size);

#endif
