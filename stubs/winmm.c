/* Stand-in for Windows' winmm.dll and its sound device, which this machine does not have.
   The build compiles it to libwinmm.so beside auPlayer.exe, where Mono finds it for
   DllImport("winmm.dll"). It plays nothing: a null sound or SND_PURGE stops and succeeds;
   a SND_MEMORY image that is a RIFF/WAVE file is the sound, and where PLAYSOUND_FILE is set
   it is written whole to that file; anything else fails. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SND_MEMORY 0x4
#define SND_PURGE 0x40

int PlaySound(const unsigned char *sound, void *module, int flags)
{
    const char *path = getenv("PLAYSOUND_FILE");
    size_t size;
    FILE *file;
    int written;

    if (sound == NULL || (flags & SND_PURGE))
        return 1;
    if (!(flags & SND_MEMORY) || memcmp(sound, "RIFF", 4) != 0 || memcmp(sound + 8, "WAVE", 4) != 0)
        return 0;
    if (path == NULL)
        return 1;
    size = ((size_t)sound[4] | (size_t)sound[5] << 8 | (size_t)sound[6] << 16 | (size_t)sound[7] << 24) + 8;
    file = fopen(path, "wb");
    if (file == NULL)
        return 0;
    written = fwrite(sound, 1, size, file) == size;
    return fclose(file) == 0 && written;
}
