/* Stand-in for Windows' User32.dll on Linux (not the real library): BarCode.GetMetafile asks GetDC
   for a reference device context and gives it back with ReleaseDC. libgdiplus only needs a non-null
   handle here, so GetDC hands out a fixed token and ReleaseDC reports success. */
#include <stdint.h>

void *GetDC(void *hWnd)
{
    (void)hWnd;
    return (void *)(intptr_t)1;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    (void)hWnd;
    (void)hDC;
    return 1;
}
