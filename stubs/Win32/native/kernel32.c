/* Stands in for kernel32.dll (libkernel32.so): thread id and the user's locale id. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/syscall.h>

uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }

/* The user's locale (LC_ALL, else LANG, as "de_DE.UTF-8") as a Windows LCID; a known language in another country
   gives that language's main LCID; unknown or unset gives en-US. */
int GetUserDefaultLCID(void)
{
    static const struct { const char *name; int lcid; } ids[] = {
        {"en_US", 1033}, {"en_GB", 2057}, {"de_DE", 1031}, {"fr_FR", 1036}, {"es_ES", 3082}, {"it_IT", 1040},
        {"pt_BR", 1046}, {"pt_PT", 2070}, {"nl_NL", 1043}, {"pl_PL", 1045}, {"ru_RU", 1049}, {"uk_UA", 1058},
        {"sv_SE", 1053}, {"cs_CZ", 1029}, {"ja_JP", 1041}, {"zh_CN", 2052}, {"ko_KR", 1042}, {"tr_TR", 1055}};
    const char *loc = getenv("LC_ALL");
    if (!loc || !*loc) loc = getenv("LANG");
    if (!loc) return 1033;
    for (size_t i = 0; i < sizeof ids / sizeof ids[0]; i++)
        if (!strncmp(loc, ids[i].name, 5)) return ids[i].lcid;
    for (size_t i = 0; i < sizeof ids / sizeof ids[0]; i++)
        if (!strncmp(loc, ids[i].name, 2) && (loc[2] == '_' || loc[2] == '.' || !loc[2])) return ids[i].lcid;
    return 1033;
}
