/* Stand-in for the user32.dll calls of PGM and ConfigTool (see README). Mono's WinForms has no
   Win32 window messages, so SendMessage is accepted and ignored. ConfigTool's window calls do
   nothing, and its key naming gets the characters keys type on a US layout. */
#include <stdint.h>

intptr_t SendMessage(void *window, int32_t msg, int32_t wparam, const void *lparam)
{
    return 0;
}

int32_t ShowWindow(void *window, int32_t show) { return 1; }

int32_t SetForegroundWindow(void *window) { return 1; }

int32_t GetKeyboardState(uint8_t *state)
{
    for (int i = 0; i < 256; i++) state[i] = 0;
    return 1;
}

uint32_t GetKeyboardLayout(uint16_t thread) { return 0x04090409; } /* en-US */

/* The unshifted character of a virtual key on a US layout, or 0 when it types none. */
static uint16_t us_char(uint32_t vk)
{
    static const char oem1[] = ";=,-./`";   /* VK_OEM_1 (0xBA) .. VK_OEM_3 (0xC0) */
    static const char oem4[] = "[\\]'";      /* VK_OEM_4 (0xDB) .. VK_OEM_7 (0xDE) */
    if (vk == 0x20 || (vk >= 0x30 && vk <= 0x39)) return vk;
    if (vk >= 0x41 && vk <= 0x5A) return vk + 32;
    if (vk >= 0x60 && vk <= 0x69) return '0' + vk - 0x60;
    if (vk >= 0xBA && vk <= 0xC0) return oem1[vk - 0xBA];
    if (vk >= 0xDB && vk <= 0xDE) return oem4[vk - 0xDB];
    return 0;
}

/* Type 0 (key to scan code) answers with the key code itself; type 2 gives the character. */
uint32_t MapVirtualKey(uint32_t code, uint32_t type)
{
    uint16_t c = us_char(code);
    if (type == 2) return (c >= 'a' && c <= 'z') ? c - 32 : c;
    return code;
}

int32_t ToUnicodeEx(uint32_t vk, uint32_t scan, const uint8_t *state, uint16_t *buf, int32_t size,
                    uint32_t flags, uint32_t layout)
{
    uint16_t c = us_char(vk);
    if (c == 0 || size < 2) return 0;
    buf[0] = c;
    buf[1] = 0;
    return 1;
}
