/*
 * Stand-in for the Windows loader (kernel32.dll): the three calls JalraliaInteropWrapper imports,
 * answered by the dynamic linker. Jalralia.SDK.dll.config maps kernel32.dll to this library.
 */
#include <dlfcn.h>

void *LoadLibraryEx(const char *fileName, void *file, unsigned int flags)
{
    (void)file;
    (void)flags;
    return dlopen(fileName, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *procName)
{
    return dlsym(module, procName);
}

/* Nonzero on success, as the Windows call answers. */
int FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}
