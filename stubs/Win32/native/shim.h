/* Stands in for the window side of user32/gdi32: the call-back into managed code that Win32Shim.NativeBridge.Install registers. */
#include <stdint.h>

/* Operation numbers shared with NativeBridge.Op */
enum { OP_ACTIVE = 1, OP_CLASS, OP_ENABLE, OP_SETFOCUS, OP_GETFOCUS, OP_PARENT, OP_RECT, OP_SEND, OP_POST, OP_KEYSTATE, OP_DEVCAPS, OP_FINDCHILD };

typedef intptr_t (*bridge_fn)(int op, intptr_t h, intptr_t a, intptr_t b, intptr_t c);
static bridge_fn bridge;
void Win32Shim_SetBridge(bridge_fn f) { bridge = f; }
static intptr_t call(int op, intptr_t h, intptr_t a, intptr_t b, intptr_t c) { return bridge ? bridge(op, h, a, b, c) : 0; }

#define ALIAS(name, target) __typeof__(target) name __attribute__((alias(#target)));
