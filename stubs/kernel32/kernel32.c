/*
 * Stand-in for the two kernel32 calls of src/util/INIUtil.cs, which this machine lacks:
 * WritePrivateProfileString and GetPrivateProfileString on an INI file of [section] and
 * key=value lines. Built to libkernel32.so beside the executable, where Mono finds it.
 * Strings come as UTF-16 (CharSet.Unicode); the file is UTF-8.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

static char *toUtf8(const uint16_t *s)
{
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* Copies UTF-8 text into a UTF-16 buffer of size units, cut to fit; returns the units written. */
static int toUtf16(const char *s, uint16_t *out, int size)
{
    const unsigned char *p = (const unsigned char *)s;
    int n = 0;
    while (*p && n < size - 1) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more ? 0x3F >> more : 0x7F;
        while (more-- && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (n + 2 > size - 1) break;
            out[n++] = 0xD800 + ((c - 0x10000) >> 10);
            c = 0xDC00 + ((c - 0x10000) & 0x3FF);
        }
        out[n++] = c;
    }
    out[n] = 0;
    return n;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* Whether line is the header [section]. */
static int isSection(const char *line, const char *section)
{
    char copy[4096];
    snprintf(copy, sizeof copy, "%s", line);
    char *t = trim(copy);
    size_t n = strlen(t);
    if (n < 2 || t[0] != '[' || t[n - 1] != ']') return -1;
    t[n - 1] = 0;
    return strcasecmp(trim(t + 1), section) == 0;
}

/* The value of line when it is key=value for key, else NULL; the result points into buffer. */
static char *valueOf(const char *line, const char *key, char *buffer, size_t size)
{
    snprintf(buffer, size, "%s", line);
    char *eq = strchr(buffer, '=');
    if (!eq) return NULL;
    *eq = 0;
    return strcasecmp(trim(buffer), key) == 0 ? trim(eq + 1) : NULL;
}

static char **readLines(const char *path, int *count)
{
    char **lines = NULL, line[4096];
    *count = 0;
    FILE *f = fopen(path, "r");
    if (!f) return NULL;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        lines = realloc(lines, (*count + 1) * sizeof *lines);
        lines[(*count)++] = strdup(line);
    }
    fclose(f);
    return lines;
}

int64_t WritePrivateProfileString(const uint16_t *section16, const uint16_t *key16, const uint16_t *value16, const uint16_t *path16)
{
    char *section = toUtf8(section16), *key = toUtf8(key16), *value = toUtf8(value16), *path = toUtf8(path16);
    char buffer[4096];
    int count, inSection = 0, written = 0;
    char **lines = readLines(path, &count);
    FILE *f = fopen(path, "w");
    if (f) {
        for (int i = 0; i < count; i++) {
            int header = isSection(lines[i], section);
            if (header >= 0) {
                if (inSection && !written) { fprintf(f, "%s=%s\n", key, value); written = 1; }
                inSection = header;
            } else if (inSection && !written && valueOf(lines[i], key, buffer, sizeof buffer)) {
                fprintf(f, "%s=%s\n", key, value);
                written = 1;
                continue;
            }
            fprintf(f, "%s\n", lines[i]);
        }
        if (!written) {
            if (!inSection) fprintf(f, "[%s]\n", section);
            fprintf(f, "%s=%s\n", key, value);
        }
        fclose(f);
    }
    for (int i = 0; i < count; i++) free(lines[i]);
    free(lines); free(section); free(key); free(value); free(path);
    return f != NULL;
}

int32_t GetPrivateProfileString(const uint16_t *section16, const uint16_t *key16, const uint16_t *default16, uint16_t *result, int32_t size, const uint16_t *path16)
{
    char *section = toUtf8(section16), *key = toUtf8(key16), *path = toUtf8(path16);
    char *found = toUtf8(default16), buffer[4096];
    int count, inSection = 0;
    char **lines = readLines(path, &count);
    for (int i = 0; i < count; i++) {
        int header = isSection(lines[i], section);
        char *value;
        if (header >= 0) inSection = header;
        else if (inSection && (value = valueOf(lines[i], key, buffer, sizeof buffer))) {
            free(found);
            found = strdup(value);
            break;
        }
    }
    int n = toUtf16(found, result, size);
    for (int i = 0; i < count; i++) free(lines[i]);
    free(lines); free(section); free(key); free(path); free(found);
    return n;
}
