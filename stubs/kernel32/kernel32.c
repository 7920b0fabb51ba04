/*
 * Stand-in for the Windows kernel32 function GetPrivateProfileStringW.
 * Used only so the installer's INI reading (NativeMethods.GetPrivateProfileString)
 * works under Mono on Linux, where Mono maps kernel32.dll to its own process.
 * Built into libkernel32.so (make -C stubs/kernel32) and loaded with LD_PRELOAD.
 *
 * Strings are UTF-16. The INI file is read as 8-bit text, one byte per UTF-16 unit.
 * Supported: [section] lines, key=value lines, ';' comments; section and key match
 * case-insensitively (ASCII); the value is trimmed of spaces/tabs. No enumeration modes.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

static int is_blank(int c) { return c == ' ' || c == '\t' || c == '\r' || c == '\n'; }

static int lower(unsigned c) { return (c >= 'A' && c <= 'Z') ? (int)(c + 32) : (int)c; }

/* Case-insensitive compare of bytes s[0..n) with the zero-terminated UTF-16 string w. */
static int match(const char *s, size_t n, const uint16_t *w)
{
    size_t i;
    if (!w) return 0;
    for (i = 0; i < n; i++)
        if (w[i] == 0 || lower((unsigned char)s[i]) != lower(w[i])) return 0;
    return w[n] == 0;
}

/* Trim spaces/tabs around [*b, *e). */
static void trim(char **b, char **e)
{
    while (*b < *e && is_blank((unsigned char)**b)) (*b)++;
    while (*e > *b && is_blank((unsigned char)(*e)[-1])) (*e)--;
}

/* Copy at most size-1 units and zero-terminate; return the number copied. */
static int copy_out(uint16_t *dst, uint32_t size, const char *s, size_t n, const uint16_t *w)
{
    uint32_t i = 0;
    if (!dst || size == 0) return 0;
    if (s) {
        for (; i < n && i < size - 1; i++) dst[i] = (unsigned char)s[i];
    } else if (w) {
        for (; w[i] && i < size - 1; i++) dst[i] = w[i];
    }
    dst[i] = 0;
    return (int)i;
}

/* UTF-16 file name to a UTF-8 path. */
static void narrow_path(const uint16_t *w, char *out, size_t size)
{
    size_t o = 0;
    for (; w && *w && o + 4 < size; w++) {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00);
            w++;
        }
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = (char)(0xC0 | c >> 6); out[o++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | c >> 12); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | c >> 18); out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
}

int GetPrivateProfileStringW(const uint16_t *lpAppName, const uint16_t *lpKeyName,
                             const uint16_t *lpDefault, uint16_t *lpReturnedString,
                             uint32_t nSize, const uint16_t *lpFileName)
{
    char path[4096], line[4096];
    int in_section = 0, result = -1;
    FILE *f;

    narrow_path(lpFileName, path, sizeof path);
    f = fopen(path, "r");
    if (f) {
        while (result < 0 && fgets(line, sizeof line, f)) {
            char *b = line, *e = line + strlen(line), *eq;
            trim(&b, &e);
            if (b == e || *b == ';') continue;
            if (*b == '[') {
                char *close = memchr(b, ']', (size_t)(e - b));
                char *sb = b + 1, *se = close ? close : e;
                trim(&sb, &se);
                in_section = match(sb, (size_t)(se - sb), lpAppName);
                continue;
            }
            if (!in_section || !(eq = memchr(b, '=', (size_t)(e - b)))) continue;
            {
                char *kb = b, *ke = eq, *vb = eq + 1, *ve = e;
                trim(&kb, &ke);
                trim(&vb, &ve);
                if (match(kb, (size_t)(ke - kb), lpKeyName))
                    result = copy_out(lpReturnedString, nSize, vb, (size_t)(ve - vb), NULL);
            }
        }
        fclose(f);
    }
    if (result < 0)
        result = copy_out(lpReturnedString, nSize, NULL, 0, lpDefault);
    return result;
}
