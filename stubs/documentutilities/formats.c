/*
 * Part of the stand-in for the vendor's Jalralia.DocumentUtilities.C.dll: the multi-page
 * document operations that JalraliaFormats calls. Images and TIFF pages are handled by
 * Leptonica, a PDF's pages are counted, added and removed by qpdf and drawn as images by poppler.
 * An image placed in a PDF gets one point a pixel, and a PDF page is drawn at 72 dpi, so a page
 * made from an image loads back at the image's size.
 */
#include <math.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <cairo.h>
#include <poppler.h>
#include <qpdf/qpdf-c.h>
#include "imaging.h"

/* The fields of DocumentFormatOptions, as it is passed by value. */
typedef struct {
    const void *inputDirectory, *tempDirectory, *outputDirectory;
    int formatOut, outputImageFormat, compression, pdfLibraryProvider;
} nc_doc_format_options;

typedef struct { nc_doc_format_options options; } nc_doc_formats;

/* What a file holds, as these operations read it. */
enum { KIND_PDF, KIND_TIFF, KIND_IMAGE };

static int fileKind(const char *path, int *kind)
{
    unsigned char head[8] = { 0 };
    l_int32 format = IFF_UNKNOWN;
    FILE *file = path ? fopen(path, "rb") : NULL;
    size_t length;
    if (!file)
        return nc_fail(NC_FILE_NOT_FOUND, path ? path : "", "The file %s cannot be opened.", path ? path : "(null)");
    length = fread(head, 1, sizeof head, file);
    fclose(file);
    if (length >= 5 && memcmp(head, "%PDF-", 5) == 0) {
        *kind = KIND_PDF;
        return NC_NONE;
    }
    if (findFileFormat(path, &format) || nc_format_of_leptonica(format) == NC_FORMAT_UNKNOWN)
        return nc_fail(NC_INVALID_DATA, "The file is not an image or a document.", "%s is neither a PDF nor a JPEG, PNG, TIFF, BMP or GIF image.", path);
    *kind = nc_format_of_leptonica(format) == NC_FORMAT_TIFF ? KIND_TIFF : KIND_IMAGE;
    return NC_NONE;
}

static int pageCountError(const char *path, int page, int count)
{
    return nc_fail(NC_PARAMETER, "pageNo", "Page %d is out of range: %s has %d pages, numbered from 0.", page, path, count);
}

/* A PDF page drawn at 72 dpi on white, as a 32-bit image. */
static int renderPdfPage(const char *path, int index, PIX **result)
{
    char *absolute = realpath(path, NULL), *uri = absolute ? g_filename_to_uri(absolute, NULL, NULL) : NULL;
    PopplerDocument *document = uri ? poppler_document_new_from_file(uri, NULL, NULL) : NULL;
    PopplerPage *page;
    double width, height;
    int error = NC_NONE;
    free(absolute);
    g_free(uri);
    if (!document)
        return nc_fail(NC_INVALID_DATA, "The PDF cannot be read.", "poppler could not open %s.", path);
    if (index < 0 || index >= poppler_document_get_n_pages(document)) {
        error = pageCountError(path, index, poppler_document_get_n_pages(document));
        g_object_unref(document);
        return error;
    }
    page = poppler_document_get_page(document, index);
    poppler_page_get_size(page, &width, &height);
    int pixelWidth = L_MAX(1, (int)lround(width)), pixelHeight = L_MAX(1, (int)lround(height));
    cairo_surface_t *surface = cairo_image_surface_create(CAIRO_FORMAT_RGB24, pixelWidth, pixelHeight);
    cairo_t *cairo = cairo_create(surface);
    cairo_set_source_rgb(cairo, 1, 1, 1);
    cairo_paint(cairo);
    poppler_page_render(page, cairo);
    cairo_destroy(cairo);
    cairo_surface_flush(surface);
    PIX *pix = pixCreate(pixelWidth, pixelHeight, 32);
    unsigned char *data = cairo_image_surface_get_data(surface);
    int stride = cairo_image_surface_get_stride(surface);
    for (int y = 0; y < pixelHeight; y++) {
        const uint32_t *row = (const uint32_t *)(data + (size_t)y * stride);
        l_uint32 *line = pixGetData(pix) + (size_t)y * pixGetWpl(pix);
        for (int x = 0; x < pixelWidth; x++)
            composeRGBPixel((row[x] >> 16) & 0xFF, (row[x] >> 8) & 0xFF, row[x] & 0xFF, line + x);
    }
    pixSetResolution(pix, 72, 72);
    cairo_surface_destroy(surface);
    g_object_unref(page);
    g_object_unref(document);
    *result = pix;
    return NC_NONE;
}

static int pdfPageCount(const char *path, int *count)
{
    qpdf_data pdf = qpdf_init();
    qpdf_silence_errors(pdf);
    qpdf_set_suppress_warnings(pdf, QPDF_TRUE);
    if (qpdf_read(pdf, path, NULL) & QPDF_ERRORS) {
        qpdf_cleanup(&pdf);
        return nc_fail(NC_INVALID_DATA, "The PDF cannot be read.", "qpdf could not read %s.", path);
    }
    *count = qpdf_get_num_pages(pdf);
    qpdf_cleanup(&pdf);
    return NC_NONE;
}

static int pageCount(const char *path, int kind, int *count)
{
    FILE *file;
    if (kind == KIND_PDF)
        return pdfPageCount(path, count);
    *count = 1;
    if (kind == KIND_TIFF && (file = fopen(path, "rb"))) {
        tiffGetCount(file, count);
        fclose(file);
    }
    return NC_NONE;
}

static int loadPage(const char *path, int kind, int index, PIX **pix)
{
    int count, error = pageCount(path, kind, &count);
    if (error)
        return error;
    if (index < 0 || index >= count)
        return pageCountError(path, index, count);
    if (kind == KIND_PDF)
        return renderPdfPage(path, index, pix);
    *pix = kind == KIND_TIFF ? pixReadTiff(path, index) : pixRead(path);
    return *pix ? NC_NONE : nc_fail(NC_INVALID_DATA, "The image cannot be read.", "Page %d of %s could not be decoded.", index, path);
}

/* Every page of a file, as images. */
static int loadPages(const char *path, PIXA **pages)
{
    int kind, count, error;
    if ((error = fileKind(path, &kind)) || (error = pageCount(path, kind, &count)))
        return error;
    *pages = pixaCreate(count);
    for (int i = 0; i < count; i++) {
        PIX *pix = NULL;
        if ((error = loadPage(path, kind, i, &pix))) {
            pixaDestroy(pages);
            return error;
        }
        pixaAddPix(*pages, pix, L_INSERT);
    }
    return NC_NONE;
}

static int writeTiff(const char *output, PIXA *pages)
{
    for (int i = 0; i < pixaGetCount(pages); i++) {
        PIX *pix = pixaGetPix(pages, i, L_CLONE);
        int failed = pixWriteTiff(output, pix, pixGetDepth(pix) == 1 ? IFF_TIFF_G4 : IFF_TIFF_ZIP, i == 0 ? "w" : "a");
        pixDestroy(&pix);
        if (failed)
            return nc_fail(NC_FILE_NOT_FOUND, output, "The TIFF %s cannot be written.", output);
    }
    return NC_NONE;
}

/* The PDFs read for one operation; image inputs are turned into PDFs held in memory. */
typedef struct {
    qpdf_data *pdfs;
    l_uint8 **buffers;
    int count;
} pdf_sources;

static void closeSources(pdf_sources *sources)
{
    for (int i = 0; i < sources->count; i++) {
        qpdf_cleanup(&sources->pdfs[i]);
        lept_free(sources->buffers[i]);
    }
    free(sources->pdfs);
    free(sources->buffers);
    sources->count = 0;
}

static int openAsPdf(pdf_sources *sources, const char *path, int quality, qpdf_data *pdf)
{
    int kind, error;
    PIXA *pages;
    size_t size = 0;
    if ((error = fileKind(path, &kind)))
        return error;
    sources->pdfs = realloc(sources->pdfs, (size_t)(sources->count + 1) * sizeof *sources->pdfs);
    sources->buffers = realloc(sources->buffers, (size_t)(sources->count + 1) * sizeof *sources->buffers);
    *pdf = qpdf_init();
    qpdf_silence_errors(*pdf);
    qpdf_set_suppress_warnings(*pdf, QPDF_TRUE);
    sources->pdfs[sources->count] = *pdf;
    sources->buffers[sources->count++] = NULL;
    if (kind == KIND_PDF)
        error = qpdf_read(*pdf, path, NULL) & QPDF_ERRORS;
    else if ((error = loadPages(path, &pages)))
        return error;
    else {
        l_uint8 **buffer = &sources->buffers[sources->count - 1];
        error = pixaConvertToPdfData(pages, 72, 1.0f, L_DEFAULT_ENCODE, quality, NULL, buffer, &size) ||
                (qpdf_read_memory(*pdf, path, (const char *)*buffer, size, NULL) & QPDF_ERRORS);
        pixaDestroy(&pages);
    }
    return error ? nc_fail(NC_INVALID_DATA, "The document cannot be read.", "%s could not be read as a PDF.", path) : NC_NONE;
}

static int addPages(qpdf_data output, qpdf_data source, int from, int to)
{
    for (int i = from; i < to; i++)
        if (qpdf_add_page(output, source, qpdf_get_page_n(source, (size_t)i), QPDF_FALSE) & QPDF_ERRORS)
            return nc_fail(NC_GENERAL, "A page cannot be copied.", "qpdf could not copy page %d.", i);
    return NC_NONE;
}

static int writePdf(qpdf_data pdf, const char *output)
{
    if ((qpdf_init_write(pdf, output) & QPDF_ERRORS) || (qpdf_write(pdf) & QPDF_ERRORS))
        return nc_fail(NC_FILE_NOT_FOUND, output, "The PDF %s cannot be written.", output);
    return NC_NONE;
}

static char *pageFileName(const char *folder, const char *document, int page, int format)
{
    static const char *extensions[] = { "bmp", "jpg", "tif", "gif", "png" };
    const char *base = strrchr(document, '/') ? strrchr(document, '/') + 1 : document;
    const char *dot = strrchr(base, '.');
    size_t length = strlen(folder) + strlen(base) + 32;
    char *name = malloc(length);
    snprintf(name, length, "%s/%.*s_%d.%s", folder, dot ? (int)(dot - base) : (int)strlen(base), base, page + 1, extensions[format]);
    return name;
}

static int outputFormat(void *formats)
{
    int format = ((nc_doc_formats *)formats)->options.outputImageFormat;
    /* TIFF where no format is set, as Extract's comment says. */
    return nc_leptonica_format(format) == IFF_UNKNOWN ? NC_FORMAT_TIFF : format;
}

/* The JPEG quality of the pages written as JPEG: DocumentFormatOptions.Compression. */
static int pageQuality(void *formats)
{
    return ((nc_doc_formats *)formats)->options.compression;
}

void *ncCreateNCDocFormatsObj(nc_doc_format_options options)
{
    nc_doc_formats *formats = calloc(1, sizeof *formats);
    if (formats)
        formats->options = options;
    return formats;
}

void ncDisposeNCDocFormatsObj(void **formats)
{
    free(*formats);
    *formats = NULL;
}

int ncCreateMultiPageTiff(void *formats, const char *output, const char **files, int count)
{
    PIXA *all = pixaCreate(count), *pages;
    int error = NC_NONE;
    for (int i = 0; i < count && !error; i++) {
        if (!(error = loadPages(files[i], &pages))) {
            pixaJoin(all, pages, 0, -1);
            pixaDestroy(&pages);
        }
    }
    if (!error)
        error = writeTiff(output, all);
    pixaDestroy(&all);
    return error;
}

int ncCreatePDF(void *formats, const char *output, const char **files, int count)
{
    pdf_sources sources = { .count = 0 };
    qpdf_data pdf = qpdf_init(), source;
    int error = qpdf_empty_pdf(pdf) & QPDF_ERRORS ? nc_fail(NC_GENERAL, "qpdf failed.", "An empty PDF could not be made.") : NC_NONE;
    for (int i = 0; i < count && !error; i++)
        if (!(error = openAsPdf(&sources, files[i], pageQuality(formats), &source)))
            error = addPages(pdf, source, 0, qpdf_get_num_pages(source));
    if (!error)
        error = writePdf(pdf, output);
    qpdf_cleanup(&pdf);
    closeSources(&sources);
    return error;
}

int ncGetPages(void *formats, const char *path, int *count)
{
    int kind, error = fileKind(path, &kind);
    *count = 0;
    return error ? error : pageCount(path, kind, count);
}

int ncLoadPage(void *formats, const char *path, int index, void **out, int *outSize)
{
    int kind, error;
    PIX *pix = NULL;
    if ((error = fileKind(path, &kind)) || (error = loadPage(path, kind, index, &pix)))
        return error;
    error = nc_encode(pix, nc_leptonica_format(outputFormat(formats)), pageQuality(formats), out, outSize);
    pixDestroy(&pix);
    return error;
}

/* The input with every page of the inserted file placed before page index (index == count appends). */
int ncInsertPage(void *formats, const char *input, const char *insert, int index, const char *output)
{
    int kind, count, error;
    if ((error = fileKind(input, &kind)) || (error = pageCount(input, kind, &count)))
        return error;
    if (index < 0 || index > count)
        return pageCountError(input, index, count);
    if (kind == KIND_PDF) {
        pdf_sources sources = { .count = 0 };
        qpdf_data pdf = qpdf_init(), original, inserted;
        qpdf_empty_pdf(pdf);
        if (!(error = openAsPdf(&sources, input, pageQuality(formats), &original)) &&
            !(error = openAsPdf(&sources, insert, pageQuality(formats), &inserted)) &&
            !(error = addPages(pdf, original, 0, index)) && !(error = addPages(pdf, inserted, 0, qpdf_get_num_pages(inserted))) &&
            !(error = addPages(pdf, original, index, count)))
            error = writePdf(pdf, output);
        qpdf_cleanup(&pdf);
        closeSources(&sources);
        return error;
    }
    PIXA *pages, *added;
    if ((error = loadPages(input, &pages)))
        return error;
    if (!(error = loadPages(insert, &added))) {
        PIXA *joined = pixaCreate(count + pixaGetCount(added));
        /* Leptonica reads an end of -1 as the last page, so the empty ranges are left out. */
        if (index > 0)
            pixaJoin(joined, pages, 0, index - 1);
        pixaJoin(joined, added, 0, -1);
        if (index < count)
            pixaJoin(joined, pages, index, -1);
        error = writeTiff(output, joined);
        pixaDestroy(&joined);
        pixaDestroy(&added);
    }
    pixaDestroy(&pages);
    return error;
}

int ncDeletePage(void *formats, const char *input, int index, const char *output)
{
    int kind, count, error;
    if ((error = fileKind(input, &kind)) || (error = pageCount(input, kind, &count)))
        return error;
    if (index < 0 || index >= count)
        return pageCountError(input, index, count);
    if (count == 1)
        return nc_fail(NC_PARAMETER, "pageNo", "%s has one page only, and a document cannot be left without a page.", input);
    if (kind == KIND_PDF) {
        qpdf_data pdf = qpdf_init();
        qpdf_silence_errors(pdf);
        if (qpdf_read(pdf, input, NULL) & QPDF_ERRORS)
            error = nc_fail(NC_INVALID_DATA, "The PDF cannot be read.", "qpdf could not read %s.", input);
        else if (qpdf_remove_page(pdf, qpdf_get_page_n(pdf, (size_t)index)) & QPDF_ERRORS)
            error = nc_fail(NC_GENERAL, "The page cannot be removed.", "qpdf could not remove page %d.", index);
        else
            error = writePdf(pdf, output);
        qpdf_cleanup(&pdf);
        return error;
    }
    PIXA *pages;
    if ((error = loadPages(input, &pages)))
        return error;
    pixaRemovePix(pages, index);
    error = writeTiff(output, pages);
    pixaDestroy(&pages);
    return error;
}

/* Every page written into the folder; the list is an array of char* for ncFreeMemory, as is each name. */
int ncExtract(void *formats, const char *document, const char *folder, char ***files, int *count)
{
    int kind, pages, error, format = outputFormat(formats);
    *files = NULL;
    *count = 0;
    if ((error = fileKind(document, &kind)) || (error = pageCount(document, kind, &pages)))
        return error;
    *files = calloc((size_t)L_MAX(pages, 1), sizeof(char *));
    for (int i = 0; i < pages && !error; i++) {
        PIX *pix = NULL;
        if ((error = loadPage(document, kind, i, &pix)))
            break;
        char *name = pageFileName(folder, document, i, format);
        if ((error = nc_write_file(pix, nc_leptonica_format(format), pageQuality(formats), name))) {
            free(name);
        } else {
            (*files)[(*count)++] = name;
        }
        pixDestroy(&pix);
    }
    if (error) {
        for (int i = 0; i < *count; i++)
            free((*files)[i]);
        free(*files);
        *files = NULL;
        *count = 0;
    }
    return error;
}
