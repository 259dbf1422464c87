/* Stand-in for Windows' kernel32.dll (stubs/win32): the calls that the launcher makes.
 * OpenEventA/CreateEventA: a named event lives as long as the process that created it; here it is
 * an exclusive lock held on the file <temp folder>/<name>.event, which the system lets go when
 * that process ends. MultiByteToWideChar/WideCharToMultiByte: between UTF-8 and UTF-16; every
 * code page (0 and 65001 among them) is UTF-8 here. */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>

static void event_path(const char *name, char *path, size_t size)
{
    const char *dir = getenv("TMPDIR");
    snprintf(path, size, "%s/%s.event", dir && *dir ? dir : "/tmp", name ? name : "");
}

int CreateEventA(int attributes, int manualReset, int initialState, const char *name)
{
    char path[4096];
    event_path(name, path, sizeof path);
    int fd = open(path, O_RDWR | O_CREAT, 0666);
    if (fd < 0)
        return 0;
    if (flock(fd, LOCK_EX | LOCK_NB) != 0) {
        close(fd);
        return 0;
    }
    return fd + 1; /* the descriptor stays open, and the lock held, until the process ends */
}

int OpenEventA(int desiredAccess, int inheritHandle, const char *name)
{
    char path[4096];
    event_path(name, path, sizeof path);
    int fd = open(path, O_RDONLY);
    if (fd < 0)
        return 0;
    int held = flock(fd, LOCK_SH | LOCK_NB) != 0 && errno == EWOULDBLOCK;
    close(fd);
    return held;
}

/* Decodes one UTF-8 sequence at s (n bytes left); returns its length, or 1 for a bad byte. */
static int utf8_decode(const unsigned char *s, int n, unsigned *cp)
{
    int len = s[0] < 0x80 ? 1 : s[0] >= 0xF0 ? 4 : s[0] >= 0xE0 ? 3 : s[0] >= 0xC0 ? 2 : 0;
    if (len == 0 || len > n) {
        *cp = 0xFFFD;
        return 1;
    }
    *cp = len == 1 ? s[0] : s[0] & (0x7F >> len);
    for (int i = 1; i < len; i++)
        *cp = (*cp << 6) | (s[i] & 0x3F);
    return len;
}

int MultiByteToWideChar(int codePage, int flags, const char *src, int srcLen, unsigned short *dst, int dstLen)
{
    const unsigned char *s = (const unsigned char *)src;
    int n = srcLen < 0 ? (int)strlen(src) + 1 : srcLen, out = 0;
    for (int i = 0; i < n;) {
        unsigned cp;
        i += utf8_decode(s + i, n - i, &cp);
        int units = cp >= 0x10000 ? 2 : 1;
        if (dst && dstLen > 0) {
            if (out + units > dstLen)
                return 0;
            if (units == 2) {
                dst[out] = 0xD800 + ((cp - 0x10000) >> 10);
                dst[out + 1] = 0xDC00 + ((cp - 0x10000) & 0x3FF);
            } else {
                dst[out] = (unsigned short)cp;
            }
        }
        out += units;
    }
    return out;
}

int WideCharToMultiByte(int codePage, int flags, const unsigned short *src, int srcLen, char *dst, int dstLen,
                        const char *defaultChar, int *usedDefaultChar)
{
    int n = srcLen, out = 0;
    if (n < 0)
        for (n = 0; src[n]; n++) {}
    if (srcLen < 0)
        n++;
    for (int i = 0; i < n; i++) {
        unsigned cp = src[i];
        if (cp >= 0xD800 && cp < 0xDC00 && i + 1 < n && src[i + 1] >= 0xDC00 && src[i + 1] < 0xE000)
            cp = 0x10000 + ((cp - 0xD800) << 10) + (src[++i] - 0xDC00);
        unsigned char buf[4];
        int len = 0;
        if (cp < 0x80) {
            buf[len++] = cp;
        } else if (cp < 0x800) {
            buf[len++] = 0xC0 | (cp >> 6);
            buf[len++] = 0x80 | (cp & 0x3F);
        } else if (cp < 0x10000) {
            buf[len++] = 0xE0 | (cp >> 12);
            buf[len++] = 0x80 | ((cp >> 6) & 0x3F);
            buf[len++] = 0x80 | (cp & 0x3F);
        } else {
            buf[len++] = 0xF0 | (cp >> 18);
            buf[len++] = 0x80 | ((cp >> 12) & 0x3F);
            buf[len++] = 0x80 | ((cp >> 6) & 0x3F);
            buf[len++] = 0x80 | (cp & 0x3F);
        }
        if (dst && dstLen > 0) {
            if (out + len > dstLen)
                return 0;
            for (int k = 0; k < len; k++)
                dst[out + k] = (char)buf[k];
        }
        out += len;
    }
    if (usedDefaultChar)
        *usedDefaultChar = 0;
    return out;
}
