/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: the image operations
 * that JalraliaImaging calls, done with Leptonica.
 */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "imaging.h"

/* The values of Jalralia.SDK.Common.JalraliaDocumentType this stand-in answers. */
enum { DOC_DOCUMENT = 4, DOC_BUSINESS_CARD = 5, DOC_CHECK = 6, DOC_RECEIPT = 7, DOC_UNKNOWN = 8 };
/* The values of Jalralia.SDK.Imaging.ImageRotation. */
enum { ROTATE_AUTO = 0, ROTATE_NONE = 1, ROTATE_LEFT = 4, ROTATE_FLIPPED = 128 };

typedef struct { int magic; } nc_image_facade;

/* Leptonica's notes go to stderr; only its errors are kept. */
__attribute__((constructor)) static void quietLeptonica(void)
{
    setMsgSeverity(L_SEVERITY_ERROR);
}

int nc_leptonica_format(int format)
{
    switch (format) {
    case NC_FORMAT_BITMAP: return IFF_BMP;
    case NC_FORMAT_JPEG: return IFF_JFIF_JPEG;
    case NC_FORMAT_TIFF: return IFF_TIFF;
    case NC_FORMAT_GIF: return IFF_GIF;
    case NC_FORMAT_PNG: return IFF_PNG;
    default: return IFF_UNKNOWN;
    }
}

int nc_format_of_leptonica(l_int32 format)
{
    switch (format) {
    case IFF_BMP: return NC_FORMAT_BITMAP;
    case IFF_JFIF_JPEG: return NC_FORMAT_JPEG;
    case IFF_GIF: return NC_FORMAT_GIF;
    case IFF_PNG: return NC_FORMAT_PNG;
    case IFF_TIFF: case IFF_TIFF_PACKBITS: case IFF_TIFF_RLE: case IFF_TIFF_G3: case IFF_TIFF_G4:
    case IFF_TIFF_LZW: case IFF_TIFF_ZIP: case IFF_TIFF_JPEG: return NC_FORMAT_TIFF;
    default: return NC_FORMAT_UNKNOWN;
    }
}

int nc_format_of_buffer(const unsigned char *data, size_t size)
{
    l_int32 format = IFF_UNKNOWN;
    if (!data || size < 12 || findFileFormatBuffer(data, &format))
        return NC_FORMAT_UNKNOWN;
    return nc_format_of_leptonica(format);
}

PIX *nc_decode(const unsigned char *data, int size)
{
    PIX *pix = NULL;
    if (data && size > 0 && nc_format_of_buffer(data, (size_t)size) != NC_FORMAT_UNKNOWN)
        pix = pixReadMem(data, (size_t)size);
    if (!pix)
        nc_fail(NC_INVALID_DATA, "The data is not an image.", "%d bytes could not be read as a JPEG, PNG, TIFF, BMP or GIF image.", size);
    return pix;
}

int nc_encode(PIX *pix, int leptonicaFormat, int quality, void **out, int *outSize)
{
    l_uint8 *encoded = NULL;
    size_t size = 0;
    /* GIF's colour map needs two colours, so a page of one colour gets a second, unused one. */
    PIX *ready = leptonicaFormat != IFF_GIF ? pixClone(pix) : pixGetDepth(pix) == 32 ? pixConvertRGBToColormap(pix, 1) : pixConvertTo8(pix, 1);
    if (ready && leptonicaFormat == IFF_GIF && pixcmapGetCount(pixGetColormap(ready)) < 2)
        pixcmapAddColor(pixGetColormap(ready), 0, 0, 0);
    /* Leptonica writes a 1-bit page asked for as JPEG as 8-bit gray. */
    int failed = !ready || (leptonicaFormat == IFF_JFIF_JPEG ? pixWriteMemJpeg(&encoded, &size, ready, quality, 0)
                                                              : pixWriteMem(&encoded, &size, ready, leptonicaFormat));
    pixDestroy(&ready);
    if (failed || !encoded || size == 0)
        return nc_fail(NC_GENERAL, "The image could not be encoded.", "Leptonica could not write the image in format %d.", leptonicaFormat);
    *out = malloc(size);
    if (!*out) {
        lept_free(encoded);
        return nc_fail(NC_MEMORY, "Out of memory", "%zu bytes could not be allocated.", size);
    }
    memcpy(*out, encoded, size);
    lept_free(encoded);
    *outSize = (int)size;
    return NC_NONE;
}

int nc_write_file(PIX *pix, int leptonicaFormat, int quality, const char *path)
{
    void *data = NULL;
    int size = 0, error = nc_encode(pix, leptonicaFormat, quality, &data, &size);
    FILE *file = error ? NULL : fopen(path, "wb");
    if (!error && (!file || fwrite(data, 1, (size_t)size, file) != (size_t)size))
        error = nc_fail(NC_FILE_NOT_FOUND, path, "The file %s cannot be written.", path);
    if (file)
        fclose(file);
    free(data);
    return error;
}

int nc_read_file(const char *path, unsigned char **data, size_t *size)
{
    FILE *file = path ? fopen(path, "rb") : NULL;
    long length;
    if (!file)
        return nc_fail(NC_FILE_NOT_FOUND, path ? path : "", "The file %s cannot be opened.", path ? path : "(null)");
    fseek(file, 0, SEEK_END);
    length = ftell(file);
    fseek(file, 0, SEEK_SET);
    *data = malloc(length > 0 ? (size_t)length : 1);
    *size = *data ? fread(*data, 1, (size_t)length, file) : 0;
    fclose(file);
    if (!*data)
        return nc_fail(NC_MEMORY, "Out of memory", "%ld bytes could not be allocated.", length);
    return NC_NONE;
}

/* Writes result in the input's own format and frees both images. */
static int finish(const unsigned char *input, int inputSize, PIX *source, PIX *result, void **out, int *outSize)
{
    int error;
    l_int32 format = IFF_PNG;
    findFileFormatBuffer(input, &format);
    if (nc_format_of_leptonica(format) == NC_FORMAT_TIFF)
        format = IFF_TIFF;
    (void)inputSize;
    if (!result) {
        pixDestroy(&source);
        return nc_fail(NC_GENERAL, "The image operation failed.", "Leptonica returned no image.");
    }
    error = nc_encode(result, format, 0, out, outSize);
    if (result != source)
        pixDestroy(&result);
    pixDestroy(&source);
    return error;
}

static PIX *toGray(PIX *pix)
{
    return pixConvertTo8(pix, 0);
}

/* Dark pixels (below half intensity) as a 1-bit image. */
static PIX *darkPixels(PIX *pix)
{
    PIX *gray = toGray(pix), *bits = gray ? pixThresholdToBinary(gray, 128) : NULL;
    pixDestroy(&gray);
    return bits;
}

void *ncCreateNCImageFacadeObj(void)
{
    nc_image_facade *facade = calloc(1, sizeof *facade);
    if (facade)
        facade->magic = 0x494D47;
    return facade;
}

void ncDisposeNCImageFacadeObj(void **facade)
{
    free(*facade);
    *facade = NULL;
}

int ncManualBinarize(void *facade, const unsigned char *image, int size, int contrastPercentage, void **out, int *outSize)
{
    PIX *pix, *gray;
    if (contrastPercentage < 0 || contrastPercentage > 100)
        return nc_fail(NC_PARAMETER, "inContrastPercentage", "The contrast percentage %d is not between 0 and 100.", contrastPercentage);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    gray = toGray(pix);
    pixDestroy(&pix);
    return finish(image, size, gray, pixThresholdToBinary(gray, (contrastPercentage * 255 + 50) / 100), out, outSize);
}

int ncAdaptiveBinarize(void *facade, const unsigned char *image, int size, void **out, int *outSize)
{
    PIX *pix, *gray, *bits = NULL;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    gray = toGray(pix);
    pixDestroy(&pix);
    /* Sauvola's local threshold over a window scaled to the page, at least 2 pixels. */
    l_int32 window = L_MAX(2, L_MIN(pixGetWidth(gray), pixGetHeight(gray)) / 16);
    window = L_MIN(window, (L_MIN(pixGetWidth(gray), pixGetHeight(gray)) - 3) / 2);
    if (window < 2 || pixSauvolaBinarize(gray, window, 0.34f, 1, NULL, NULL, NULL, &bits))
        bits = pixThresholdToBinary(gray, 128);
    return finish(image, size, gray, bits, out, outSize);
}

int ncDetectBlankPage(void *facade, const unsigned char *image, int size, unsigned char *isBlank)
{
    PIX *pix, *bits, *cleaned;
    l_int32 dark = 0;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    bits = darkPixels(pix);
    /* Specks of a pixel or two are noise, not content. */
    cleaned = pixOpenBrick(NULL, bits, 2, 2);
    pixCountPixels(cleaned, &dark, NULL);
    *isBlank = (double)dark / ((double)pixGetWidth(pix) * pixGetHeight(pix)) < 0.001;
    pixDestroy(&cleaned);
    pixDestroy(&bits);
    pixDestroy(&pix);
    return NC_NONE;
}

int ncCropImageAuto(void *facade, const unsigned char *image, int size, int removeTriangularEdges, void **out, int *outSize)
{
    PIX *pix, *bits;
    BOX *box = NULL;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    bits = darkPixels(pix);
    /* Dark regions that touch the page's border, such as the triangles a deskewed scan brings in, are no content. */
    if (removeTriangularEdges) {
        PIX *inner = pixRemoveBorderConnComps(bits, 8);
        pixDestroy(&bits);
        bits = inner;
    }
    pixClipToForeground(bits, NULL, &box);
    pixDestroy(&bits);
    /* A page without content is kept whole. */
    PIX *cropped = box ? pixClipRectangle(pix, box, NULL) : pixCopy(NULL, pix);
    boxDestroy(&box);
    return finish(image, size, pix, cropped, out, outSize);
}

int ncCropImageManual(void *facade, const unsigned char *image, int size, int left, int top, int right, int bottom, void **out, int *outSize)
{
    PIX *pix;
    BOX *box;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    if (left < 0 || top < 0 || right <= left || bottom <= top || right > pixGetWidth(pix) || bottom > pixGetHeight(pix)) {
        int error = nc_fail(NC_PARAMETER, "cropRegion", "The region (%d, %d)-(%d, %d) is not inside the %dx%d image.",
                            left, top, right, bottom, pixGetWidth(pix), pixGetHeight(pix));
        pixDestroy(&pix);
        return error;
    }
    box = boxCreate(left, top, right - left, bottom - top);
    PIX *cropped = pixClipRectangle(pix, box, NULL);
    boxDestroy(&box);
    return finish(image, size, pix, cropped, out, outSize);
}

int ncCropImageMobile(void *facade, const unsigned char *image, int size, double hysteresisLow, double hysteresisHigh, void **out, int *outSize)
{
    PIX *pix, *gray, *edges, *strong, *weak, *kept;
    BOX *box = NULL;
    if (hysteresisLow < 0 || hysteresisHigh < hysteresisLow || hysteresisHigh > 255)
        return nc_fail(NC_PARAMETER, "hysteresisLow", "The thresholds %g and %g are not 0 <= low <= high <= 255.", hysteresisLow, hysteresisHigh);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    gray = toGray(pix);
    edges = pixSobelEdgeFilter(gray, L_ALL_EDGES);
    /* Edges at or above high, grown along edges at or above low. */
    strong = pixThresholdToBinary(edges, (l_int32)ceil(hysteresisHigh));
    weak = pixThresholdToBinary(edges, (l_int32)ceil(hysteresisLow));
    pixInvert(strong, strong);
    pixInvert(weak, weak);
    kept = pixSeedfillBinary(NULL, strong, weak, 8);
    pixClipToForeground(kept, NULL, &box);
    PIX *cropped = box ? pixClipRectangle(pix, box, NULL) : pixCopy(NULL, pix);
    boxDestroy(&box);
    pixDestroy(&kept);
    pixDestroy(&weak);
    pixDestroy(&strong);
    pixDestroy(&edges);
    pixDestroy(&gray);
    return finish(image, size, pix, cropped, out, outSize);
}

int ncEnhanceBackground(void *facade, const unsigned char *image, int size, void **out, int *outSize)
{
    PIX *pix, *base, *even, *clean;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    base = pixGetDepth(pix) == 32 ? pixClone(pix) : toGray(pix);
    /* Leptonica's default tiles and smoothing, with the background brought to white. */
    even = pixBackgroundNorm(base, NULL, NULL, 10, 15, 60, 40, 255, 2, 1);
    clean = even ? pixMedianFilter(even, 1, 1) : NULL;
    pixDestroy(&even);
    pixDestroy(&base);
    return finish(image, size, pix, clean, out, outSize);
}

int ncResizeAspectRatioFixed(void *facade, const unsigned char *image, int size, int width, int height, void **out, int *outSize)
{
    PIX *pix;
    double scale;
    int newWidth, newHeight;
    if (width <= 0 || height <= 0)
        return nc_fail(NC_PARAMETER, "inNewWidth", "The size %dx%d is not positive.", width, height);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    scale = fmin((double)width / pixGetWidth(pix), (double)height / pixGetHeight(pix));
    newWidth = L_MAX(1, L_MIN(width, (int)lround(pixGetWidth(pix) * scale)));
    newHeight = L_MAX(1, L_MIN(height, (int)lround(pixGetHeight(pix) * scale)));
    return finish(image, size, pix, pixScaleToSize(pix, newWidth, newHeight), out, outSize);
}

int ncZoom(void *facade, const unsigned char *image, int size, double factor, void **out, int *outSize)
{
    PIX *pix;
    if (!(factor > 0))
        return nc_fail(NC_PARAMETER, "zoomFactor", "The zoom factor %g is not positive.", factor);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    return finish(image, size, pix, pixScale(pix, (l_float32)factor, (l_float32)factor), out, outSize);
}

/* Quarter turns clockwise that make the page's text upright. */
static int uprightTurns(PIX *pix)
{
    PIX *bits = darkPixels(pix), *upright;
    l_int32 rotation = 0;
    upright = bits ? pixOrientCorrect(bits, 0.0f, 0.0f, NULL, NULL, &rotation, 0) : NULL;
    pixDestroy(&upright);
    pixDestroy(&bits);
    /* Leptonica answers in degrees clockwise: 0, 90, 180 or 270. */
    return rotation / 90;
}

static PIX *rotateSteps(PIX *pix, int rotation)
{
    int base = rotation & ~ROTATE_FLIPPED;
    int turns = base == ROTATE_AUTO ? uprightTurns(pix) : base - ROTATE_NONE;
    PIX *turned = pixRotateOrth(pix, turns);
    if (turned && (rotation & ROTATE_FLIPPED))
        pixFlipLR(turned, turned);
    return turned;
}

static int validRotation(int rotation)
{
    return (rotation & ~ROTATE_FLIPPED) <= ROTATE_LEFT && rotation >= 0 && rotation <= (ROTATE_FLIPPED | ROTATE_LEFT);
}

int ncRotate(void *facade, const unsigned char *image, int size, int rotation, void **out, int *outSize)
{
    PIX *pix;
    if (!validRotation(rotation))
        return nc_fail(NC_PARAMETER, "rotation", "%d is not an ImageRotation.", rotation);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    return finish(image, size, pix, rotateSteps(pix, rotation), out, outSize);
}

/* Rotated clockwise by degrees on a canvas that holds the whole turned page, corners white. */
static PIX *rotateDegrees(PIX *pix, double degrees)
{
    return pixRotate(pix, (l_float32)(degrees * M_PI / 180.0), L_ROTATE_AREA_MAP, L_BRING_IN_WHITE,
                     pixGetWidth(pix), pixGetHeight(pix));
}

int ncRotateAngle(void *facade, const unsigned char *image, int size, double degrees, void **out, int *outSize)
{
    PIX *pix;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    return finish(image, size, pix, rotateDegrees(pix, degrees), out, outSize);
}

/* The slope is the rise of the text lines in pixels per 1000 pixels of run. */
int ncRotateSlope(void *facade, const unsigned char *image, int size, int rotation, int slope, void **out, int *outSize)
{
    PIX *pix, *turned, *straight;
    if (!validRotation(rotation))
        return nc_fail(NC_PARAMETER, "rotation", "%d is not an ImageRotation.", rotation);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    turned = rotateSteps(pix, rotation);
    straight = turned && slope ? rotateDegrees(turned, atan(slope / 1000.0) * 180.0 / M_PI) : NULL;
    if (straight)
        pixDestroy(&turned);
    return finish(image, size, pix, straight ? straight : turned, out, outSize);
}

int ncConvertImageBufferFormat(void *facade, const unsigned char *image, int size, int format, void **out, int *outSize)
{
    PIX *pix;
    int error;
    if (nc_leptonica_format(format) == IFF_UNKNOWN)
        return nc_fail(NC_PARAMETER, "outImgFormat", "%d is not an image format.", format);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    error = nc_encode(pix, nc_leptonica_format(format), 0, out, outSize);
    pixDestroy(&pix);
    return error;
}

int ncCompressImage(void *facade, const unsigned char *image, int size, int quality, void **out, int *outSize)
{
    PIX *pix, *plain;
    int error;
    if (quality < 1 || quality > 100)
        return nc_fail(NC_PARAMETER, "outCompressedImgBufferQuality", "The quality %d is not between 1 and 100.", quality);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    plain = pixGetDepth(pix) < 8 || pixGetColormap(pix) ? pixConvertTo8(pix, 0) : pixClone(pix);
    error = nc_encode(plain, IFF_JFIF_JPEG, quality, out, outSize);
    pixDestroy(&plain);
    pixDestroy(&pix);
    return error;
}

/*
 * The JPEG quality whose standard (IJG) luminance table, scaled as libjpeg scales it, is closest
 * to the file's first quantisation table.
 */
static int jpegQuality(const unsigned char *data, size_t size, int *quality)
{
    static const int luminance[64] = {
        16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55,
        14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
        18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92,
        49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99 };
    size_t at = 2;
    *quality = -1;
    if (size < 4 || data[0] != 0xFF || data[1] != 0xD8)
        return nc_fail(NC_INVALID_DATA, "The data is not a JPEG image.", "No JPEG start-of-image marker was found.");
    while (at + 4 <= size && data[at] == 0xFF) {
        int marker = data[at + 1];
        size_t length = ((size_t)data[at + 2] << 8) | data[at + 3];
        if (marker == 0xDB && at + 4 + 65 <= size) {
            const unsigned char *table = data + at + 4;
            long sum = 0, best = -1;
            if (table[0] >> 4)
                break;
            for (int i = 0; i < 64; i++)
                sum += table[1 + i];
            for (int q = 1; q <= 100; q++) {
                long scale = q < 50 ? 5000 / q : 200 - 2 * q, scaled = 0;
                for (int i = 0; i < 64; i++)
                    scaled += L_MIN(255, L_MAX(1, (luminance[i] * scale + 50) / 100));
                if (best < 0 || labs(scaled - sum) < best) {
                    best = labs(scaled - sum);
                    *quality = q;
                }
            }
            return NC_NONE;
        }
        if (marker == 0xDA)
            break;
        at += 2 + length;
    }
    return nc_fail(NC_INVALID_DATA, "The JPEG has no quantisation table.", "No 8-bit DQT segment before the scan.");
}

int ncDetectCompressionFactorBuffer(void *facade, const unsigned char *image, int size, int *quality)
{
    return jpegQuality(image, size > 0 ? (size_t)size : 0, quality);
}

int ncDetectCompressionFactor(void *facade, const char *fileName, int *quality)
{
    unsigned char *data;
    size_t size;
    int error = nc_read_file(fileName, &data, &size);
    *quality = -1;
    if (error)
        return error;
    error = jpegQuality(data, size, quality);
    free(data);
    return error;
}

int ncLoadImageBufferFromFile(void *facade, const char *fileName, void **out, int *outSize)
{
    unsigned char *data;
    size_t size;
    int error = nc_read_file(fileName, &data, &size);
    if (error)
        return error;
    if (nc_format_of_buffer(data, size) == NC_FORMAT_UNKNOWN) {
        free(data);
        return nc_fail(NC_INVALID_DATA, "The file is not an image.", "%s is not a JPEG, PNG, TIFF, BMP or GIF image.", fileName);
    }
    *out = data;
    *outSize = (int)size;
    return NC_NONE;
}

int ncSaveImageBufferToFile(void *facade, const unsigned char *image, int size, int format, const char *fileName)
{
    PIX *pix;
    l_int32 leptonicaFormat = nc_leptonica_format(format);
    int error;
    if (leptonicaFormat == IFF_UNKNOWN)
        return nc_fail(NC_PARAMETER, "outImgFormat", "%d is not an image format.", format);
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    error = nc_write_file(pix, leptonicaFormat, 0, fileName);
    pixDestroy(&pix);
    return error;
}

int ncValidateImageFormat(void *facade, const char *fileName, unsigned char *valid, int *format)
{
    unsigned char *data;
    size_t size;
    int error = nc_read_file(fileName, &data, &size);
    *valid = 0;
    *format = NC_FORMAT_UNKNOWN;
    if (error)
        return error;
    *format = nc_format_of_buffer(data, size);
    *valid = *format != NC_FORMAT_UNKNOWN;
    free(data);
    return NC_NONE;
}

int ncGetImageFormatFromBuffer(void *facade, const unsigned char *image, int size, int *format)
{
    *format = nc_format_of_buffer(image, size > 0 ? (size_t)size : 0);
    if (*format == NC_FORMAT_UNKNOWN)
        return nc_fail(NC_INVALID_DATA, "The data is not an image.", "%d bytes are not a JPEG, PNG, TIFF, BMP or GIF image.", size);
    return NC_NONE;
}

int ncGetImageInformation(void *facade, const unsigned char *image, int size, int *width, int *height, int *horizontalResolution, int *verticalResolution, int *bitDepth)
{
    PIX *pix;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    *width = pixGetWidth(pix);
    *height = pixGetHeight(pix);
    *horizontalResolution = pixGetXRes(pix);
    *verticalResolution = pixGetYRes(pix);
    *bitDepth = pixGetDepth(pix) == 32 ? pixGetSpp(pix) * 8 : pixGetDepth(pix);
    pixDestroy(&pix);
    return NC_NONE;
}

/*
 * The classifier itself is not rebuilt: the type comes from the page's proportions and the ink
 * on its binarized copy. A card is a landscape of about 1.6:1, a check about 2.3:1, a receipt a
 * strip at least twice as tall as wide, a document a portrait of 1.2 to 1.6:1.
 */
int ncAutoDetectDocumentType(void *facade, const unsigned char *image, int size, const unsigned char *binary, int binarySize, int *type)
{
    PIX *pix, *bits, *dark;
    l_int32 inked = 0;
    double ratio, ink;
    if (!(pix = nc_decode(image, size)))
        return NC_INVALID_DATA;
    if (!(bits = nc_decode(binary, binarySize))) {
        pixDestroy(&pix);
        return NC_INVALID_DATA;
    }
    dark = pixGetDepth(bits) == 1 ? pixClone(bits) : darkPixels(bits);
    pixCountPixels(dark, &inked, NULL);
    ink = (double)inked / ((double)pixGetWidth(dark) * pixGetHeight(dark));
    ratio = (double)pixGetWidth(pix) / pixGetHeight(pix);
    if (ink < 0.001)
        *type = DOC_UNKNOWN;
    else if (ratio >= 1.45 && ratio < 1.95)
        *type = DOC_BUSINESS_CARD;
    else if (ratio >= 1.95 && ratio <= 2.9)
        *type = DOC_CHECK;
    else if (ratio <= 0.5)
        *type = DOC_RECEIPT;
    else if (ratio >= 0.6 && ratio <= 0.85)
        *type = DOC_DOCUMENT;
    else
        *type = DOC_UNKNOWN;
    pixDestroy(&dark);
    pixDestroy(&bits);
    pixDestroy(&pix);
    return NC_NONE;
}
