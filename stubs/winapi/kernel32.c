/* Stand-in for the kernel32.dll calls PGM makes (see README): under Mono on Linux there is no
   Windows volume to open, so CreateFile finds no device and DeviceIoControl does nothing. */
#include <stdint.h>

void *CreateFile(const void *name, uint32_t access, uint32_t share, void *security,
                 uint32_t disposition, uint32_t flags, void *template_file)
{
    return (void *)(intptr_t)-1; /* INVALID_HANDLE_VALUE */
}

int DeviceIoControl(void *device, uint32_t code, void *in, uint32_t in_size, void *out,
                    uint32_t out_size, uint32_t *returned, void *overlapped)
{
    if (returned) *returned = 0;
    return 0;
}
