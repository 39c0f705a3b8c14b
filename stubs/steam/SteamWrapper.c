/* Stand-in for Steam's SteamWrapper.dll used by ConfigTool (see README): the Steam client counts
   as running when STEAM_STANDIN_RUNNING=1, and its language is STEAM_STANDIN_LANGUAGE (e.g. french). */
#include <stdlib.h>
#include <string.h>

int SteamInit(void)
{
    const char *running = getenv("STEAM_STANDIN_RUNNING");
    return running != NULL && strcmp(running, "1") == 0;
}

/* Mono frees the returned string with free(), so a copy is handed out. */
char *SteamGetLanguage(void)
{
    const char *lang = getenv("STEAM_STANDIN_LANGUAGE");
    return strdup(lang ? lang : "english");
}

void SteamShutdown(void)
{
}
