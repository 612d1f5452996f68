/* Stands in for gdi32.dll (libgdi32.so): GetDeviceCaps answers from the screen through Win32Shim.NativeBridge. */
#include "shim.h"

int GetDeviceCaps(intptr_t hdc, int index) { return (int)call(OP_DEVCAPS, hdc, index, 0, 0); }
